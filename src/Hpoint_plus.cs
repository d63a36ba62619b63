/*
 * Blinking pickup that adds one to the car's Hpoint on contact, spawns a sound and destroys
 * itself. The plus flag blocks a second add from another trigger call before destruction.
 */
using UnityEngine;


[System.Serializable]
public class Hpoint_plus : MonoBehaviour {
		public GameObject CarObj;
		public GameObject missileGetSound;
		private int plus = 0;
		private float timer=0;
		void  Start (){
		CarObj = GameObject.FindGameObjectWithTag("Car");
		}

		void  Update (){
		timer += Time.deltaTime;
		
		if(timer> 0.6f)
		timer = 0;
		
		// Visible for the first 0.3 s of each 0.6 s cycle.
		if(timer< 0.3f)
		transform.renderer.enabled = true;
		else
		transform.renderer.enabled = false;
		}
		void  OnTriggerEnter ( Collider other  ){
		if(other.tag == "Car" && plus == 0){
		        CarObj.GetComponent<CarController>().Hpoint++;
				plus = 1;
		
					Instantiate(missileGetSound,transform.position,transform.rotation);
		        Destroy(gameObject);
		}
		}
}
