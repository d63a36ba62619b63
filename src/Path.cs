/*
 * Draws the waypoint route in the editor as rayColor lines between consecutive objects in paths,
 * with a small wire sphere on each waypoint.
 */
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
		for (int i = 0; i < paths.Length; i++)
		{
			Vector3 nextWP = paths[i].transform.position;
			// Index 0 has no predecessor, so it gets neither a line nor a sphere.
			if (i > 0)
			{
				Vector3 previousWP = paths[i - 1].transform.position;
				Gizmos.DrawLine(previousWP, nextWP);
				Gizmos.DrawWireSphere(nextWP, 0.3f);
			}
		}
	}
}
