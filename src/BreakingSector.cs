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
			float carSpeed;
			// AICar is read from the root, so the trigger may hit a child collider.
			carSpeed = ((AICar) other.transform.root.GetComponent(typeof(AICar))).currentSpeed;
			// At or above minCarSpeed the rear wheels lose drive and brake; below it the brakes
			// release and speed can build back up.
			if (carSpeed >= minCarSpeed)
			{
				((AICar) other.transform.root.GetComponent(typeof(AICar))).inSector = true;
				((AICar) other.transform.root.GetComponent(typeof(AICar))).wheelRL.motorTorque = 0;
				((AICar) other.transform.root.GetComponent(typeof(AICar))).wheelRR.motorTorque = 0;
				((AICar) other.transform.root.GetComponent(typeof(AICar))).wheelRL.brakeTorque = maxBreakTorque;
				((AICar) other.transform.root.GetComponent(typeof(AICar))).wheelRR.brakeTorque = maxBreakTorque;
			}
			else
			{
				((AICar) other.transform.root.GetComponent(typeof(AICar))).inSector = false;
				((AICar) other.transform.root.GetComponent(typeof(AICar))).wheelRL.brakeTorque = 0;
				((AICar) other.transform.root.GetComponent(typeof(AICar))).wheelRR.brakeTorque = 0;
			}
			((AICar) other.transform.root.GetComponent(typeof(AICar))).isBreaking = true;
		}
	}

	/// <summary>
	/// isBreaking stays true for as long as the car is inside and is cleared only on exit.
	/// </summary>
	public virtual void OnTriggerExit(Collider other)
	{
		if (other.tag == "AI")
		{
			((AICar) other.transform.root.GetComponent(typeof(AICar))).inSector = false;
			((AICar) other.transform.root.GetComponent(typeof(AICar))).wheelRL.brakeTorque = 0;
			((AICar) other.transform.root.GetComponent(typeof(AICar))).wheelRR.brakeTorque = 0;
			((AICar) other.transform.root.GetComponent(typeof(AICar))).isBreaking = false;
		}
	}

	public virtual void Main()
	{
	}
}
