/*
 * Brakes AI cars while they move through this trigger volume. Each physics step, an object tagged
 * "AI" that stays inside has the AICar on its root checked against minCarSpeed. A fast enough car
 * loses rear motor torque and gets maxBreakTorque on both rear wheels. A slower car has its brakes
 * released. Leaving the trigger clears the car's flags and brake torque.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class BreakingSector : MonoBehaviour
{
	public float maxBreakTorque;
	
	public float minCarSpeed;


	public virtual void OnTriggerStay(Collider other)
	{
		if (other.tag == "AI")
		{
			float carSpeed = other.transform.root.GetComponent<AICar>().currentSpeed;
			// The check runs on every step the car stays inside. For example, with minCarSpeed 40,
			// a car at 45 is braked, and once it drops to 39 its brakes are released while it is
			// still in the sector.
			if (carSpeed >= minCarSpeed)
			{
				other.transform.root.GetComponent<AICar>().inSector = true;
				other.transform.root.GetComponent<AICar>().wheelRL.motorTorque = 0;
				other.transform.root.GetComponent<AICar>().wheelRR.motorTorque = 0;
				other.transform.root.GetComponent<AICar>().wheelRL.brakeTorque = maxBreakTorque;
				other.transform.root.GetComponent<AICar>().wheelRR.brakeTorque = maxBreakTorque;
			}
			else
			{
				other.transform.root.GetComponent<AICar>().inSector = false;
				other.transform.root.GetComponent<AICar>().wheelRL.brakeTorque = 0;
				other.transform.root.GetComponent<AICar>().wheelRR.brakeTorque = 0;
			}
			// This is set whatever branch ran above, and only OnTriggerExit clears it.
			other.transform.root.GetComponent<AICar>().isBreaking = true;
		}
	}

	public virtual void OnTriggerExit(Collider other)
	{
		if (other.tag == "AI")
		{
			other.transform.root.GetComponent<AICar>().inSector = false;
			other.transform.root.GetComponent<AICar>().wheelRL.brakeTorque = 0;
			other.transform.root.GetComponent<AICar>().wheelRR.brakeTorque = 0;
			other.transform.root.GetComponent<AICar>().isBreaking = false;
		}
	}
}
