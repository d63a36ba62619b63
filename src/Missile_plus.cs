/*
 * Blinking pickup, visible for 0.3 s of every 0.6 s, that gives the MissileGun one more missile
 * when the car touches it. It then spawns a sound and destroys itself, and the plus flag prevents
 * a second increment.
 */
using UnityEngine;


[System.Serializable]
public class Missile_plus : MonoBehaviour {
		public GameObject missileGunObj;
		public GameObject missileGetSound;
		private float timer=0;
		private int plus = 0;
		void  Start (){
		missileGunObj = GameObject.FindGameObjectWithTag("MissileGun");
		}

		void  Update (){
		timer += Time.deltaTime;
		
		if(timer> 0.6f)
		timer = 0;
		
		if(timer< 0.3f)
		transform.renderer.enabled = true;
		else
		transform.renderer.enabled = false;
		}
		void  OnTriggerEnter ( Collider other  ){
		if(other.tag == "Car" && plus == 0){
		        missileGunObj.GetComponent<MissileGun>().missileNum++;
				plus = 1;
		
				Instantiate(missileGetSound,transform.position,transform.rotation);
		        Destroy(gameObject);
		}
		}
}
