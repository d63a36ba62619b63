using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class Path : MonoBehaviour
{
	public GameObject[] paths;
	
	public Color rayColor;

	// Initializes fields.
	public Path() {
		rayColor = Color.white;
	}
	public virtual void OnDrawGizmos()
	{
		Gizmos.color = rayColor;
		int i = 0;
		int length = paths.Length;
		for (; i < length; i++)
		{
			Vector3 nextWP = paths[i].transform.position;
			// Starts at the second waypoint so each line joins it to the one before; the last
			// never links back.
			if (i > 0)
			{
				Vector3 previewWP = paths[i - 1].transform.position;
				Gizmos.DrawLine(previewWP, nextWP);
				Gizmos.DrawWireSphere(nextWP, 0.3f);
			}
		}
	}

	public virtual void Main()
	{
	}
}
