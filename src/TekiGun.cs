/*
 * Turns toward the car every frame. Once it has stayed on screen for more than gunTime seconds, it
 * fires a 0.7 s burst, spawning a bullet and sound every 0.2 s. Going off screen resets the wait.
 */
using UnityEngine;


[System.Serializable]
public class TekiGun : MonoBehaviour {
		public GameObject tekiBulletPf;
		public GameObject tekiGunSound;
		private Camera cameraObj;
		private Vector3 cameraPos;
		private bool cameraON = false;
		private float timer = 0;
		private 		 GameObject CarObj;
		public float gunTime = 3;
		private bool gunON = false;
		private float timer2 = 0;
		private int sw;
		private int sh;
		private float timer3 = 0;
		void  Start (){
		sw = Screen.width;
		sh = Screen.height;
		CarObj = GameObject.FindGameObjectWithTag("Car");
		cameraObj = GameObject.FindWithTag("MainCamera").camera;
		float sn = PlayerPrefs.GetInt("MonsterCar_StageNum");
		// sn is a float, so the division keeps its fraction: stage 1 gives 3 s, stage 35 about
		// 2.01 s, and stage 70 gives 1 s.
		gunTime = 3f - 2.0f * ((sn-1)/69);
		}

		void  Update (){
		cameraPos = cameraObj.WorldToScreenPoint(transform.position);
		
		// Positive z means the point is in front of the camera, and x and y must fall inside the
		// screen rectangle.
		if(0 < cameraPos.z && 0 < cameraPos.x && cameraPos.x < sw && 0 < cameraPos.y && cameraPos.y < sh)
		cameraON = true;
		else
		cameraON = false;
		
		if(CarObj != null)
		transform.LookAt(CarObj.transform);
		
		if(cameraON == true){
		timer += Time.deltaTime;
		
		if(timer > gunTime){
		gunON = true;
		timer =0;
		}
		}
		else
		timer = 0;
		
		if(gunON == true){
		timer3 += Time.deltaTime;
		if(timer3 > 0.7f){
		gunON = false;
		timer3 = 0;
		}
		}	
		
		if(gunON== true){
		timer2 += Time.deltaTime;
		if(timer2 > 0.2f){
		Instantiate(tekiBulletPf,transform.position,transform.rotation);
		Instantiate(tekiGunSound,transform.position,transform.rotation);
		timer2 = 0;
		}
		}
		else
		timer2 = 0;
		}
}
