/*
 * Projectile that flies straight for its first half second. After that, if it has a target, it
 * turns toward the target every frame at the same 100 units per second. A hit on anything not
 * tagged Car spawns smoke and destroys it.
 */
using UnityEngine;


[System.Serializable]
public class Missile : MonoBehaviour {
		private Vector3 muki;
		public GameObject target;
		private float timer = 0;
		public GameObject smokePf;
		void  Start (){
		muki = transform.forward;
		
		}

		void  Update (){
		timer += Time.deltaTime;
		
		if(timer < 0.5f || target == null)
		transform.position = transform.position + muki*100*Time.deltaTime;
		else{
		transform.LookAt(target.transform);
		transform.position = transform.position + transform.forward*100*Time.deltaTime;
		}
		}
		
		void  OnCollisionEnter ( Collision other  ){
		if(other.transform.tag != "Car"){
		Instantiate(smokePf,transform.position,transform.rotation);
		 Destroy (gameObject);
		 }
		}
}
