/*
 * Keeps the last AI-tagged collider staying in the trigger as targetAI and clears it when any
 * AI-tagged collider leaves.
 */
using UnityEngine;


[System.Serializable]
public class Sensor : MonoBehaviour {
		public GameObject targetAI;
		void  Start (){
		}

		void  Update (){
		}
		void  OnTriggerStay ( Collider other  ){
		if(other.transform.tag == "AI")
		targetAI = other.gameObject;
		}
		void  OnTriggerExit ( Collider other  ){
		if(other.transform.tag == "AI")
		targetAI = null;
		}
}
