/*
 * Spins this object about its local x axis at 888 degrees per second.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class Tire : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		transform.Rotate(888 * Time.deltaTime, 0, 0);
	}
}
