/*
 * Scrolls this object toward negative z at 100 units per second and, once it passes z = -100, puts
 * it back at z = 100 so it loops.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class Jimen : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		Vector3 position = transform.position;
		position.z = transform.position.z - 100 * Time.deltaTime;
		transform.position = position;
		// The jump lands at exactly 100, so any overshoot past -100 is dropped.
		if (transform.position.z < -100)
		{
			position = transform.position;
			position.z = 100;
			transform.position = position;
		}
	}
}
