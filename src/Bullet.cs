/*
 * Flies a projectile straight along its spawn direction and removes it on striking anything except
 * the car or another bullet.
 */
using UnityEngine;


[System.Serializable]
public class Bullet : MonoBehaviour {
		private Vector3 muki;
		void  Start (){
		muki = transform.forward;
		}

		void  Update (){
		transform.position = transform.position + muki*100*Time.deltaTime;
		}
		
		void  OnCollisionEnter ( Collision other  ){
		if(other.transform.tag != "Car" && other.transform.tag != "Bullet"){
		 Destroy (gameObject);
		}
		}
}
