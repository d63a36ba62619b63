/*
 * Fires a bullet and a sound object whenever the fire input is active, at most once per half
 * second. Update advances the shared timer and lets TouchPosition1or2 set Gp from touches on
 * Android or from the A key elsewhere. It then spawns the bullet and sound and resets the timer.
 */
using UnityEngine;


[System.Serializable]
public class Gun : MonoBehaviour {
		public GameObject bulletPf;
		public GameObject gunSound;
		private float timer =0;
		private int Gp;
		private int sw;
		private int sh;
		void  Start (){
		sw = Screen.width;
		sh = Screen.height;
		}

		void  Update (){
		timer += Time.deltaTime;
		TouchPosition1or2 ();
		

		if(Gp == 1){
			Instantiate(bulletPf,transform.position,transform.rotation);
			Instantiate(gunSound,transform.position,transform.rotation);
			timer = 0;
		}
		
		}
		public virtual void  TouchPosition1or2 (){
		// On Android, while timer is 0.5 or less, control falls to the else branch, which only
		// clears Gp.
		if(SystemInfo.operatingSystem.Contains("Android") && timer > 0.5f){
			Gp = 0;
				for(int i = 0; i < Input.touchCount; i++){
					if(Input.touchCount > 0){
						// With sw 600 and sh 400, a touch fires when x is between 400 and 500 and
						// y is below 80, measured up from the bottom edge.
						if((Input.GetTouch(i).position.x>sw*4/6 )
						&& (Input.GetTouch(i).position.x<sw*5/6 )
						&& (Input.GetTouch(i).position.y<sh/5 )
						){
						Gp = 1;
						}
					}

				}
			}
			else{
				Gp =0;
				if(Input.GetKey("a") && timer > 0.5f){
				Gp = 1;
				}
			}
		
		}
		public virtual void  TouchPosition3 (){
		if(SystemInfo.operatingSystem.Contains("Android") && timer > 0.5f){
			Gp = 0;
				for(int i = 0; i < Input.touchCount; i++){
					if(Input.touchCount > 0){
						if((Input.GetTouch(i).position.x>sw*1/6 )
						&& (Input.GetTouch(i).position.x<sw*2/6 )
						&& (Input.GetTouch(i).position.y<sh/4 )
						){
						Gp = 1;
						}
					}

				}
			}
			else{
				Gp =0;		
				if(Input.GetKey("a") && timer > 0.5f){
				Gp = 1;
				}
			}
		
		}
}
