/*
 * Orbits this object around the point (0, 3, 0) about the world up axis at 30 degrees per second.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class sabCamera : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		transform.RotateAround(new Vector3(0, 3, 0), new Vector3(0, 1, 0), 30 * Time.deltaTime);
	}
}
