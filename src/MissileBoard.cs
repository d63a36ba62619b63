/*
 * Spins the object about its vertical axis at 100 degrees per second.
 */
using UnityEngine;


[System.Serializable]
public class MissileBoard : MonoBehaviour {
		void  Start (){
		}

		void  Update (){
		transform.Rotate(0,100*Time.deltaTime,0);
		}
}
