/*
 * Projectile moving straight at 70 units per second along its spawn direction, destroyed on
 * hitting anything not tagged AI.
 */
using UnityEngine;


[System.Serializable]
public class tekiBullet : MonoBehaviour {
		private Vector3 muki;
		void  Start (){
		muki = transform.forward;
		}

		void  Update (){
		transform.position = transform.position + muki*70*Time.deltaTime;
		}
		
		void  OnCollisionEnter ( Collision other  ){
		if(other.transform.tag != "AI"){
		 Destroy (gameObject);
		}
		}
}
