using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class Jimen : MonoBehaviour
{

	public Jimen() {
	}
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		Vector3 v3;
		float z;
		Vector3 v3_1;
		// Scrolls toward negative z at 100 units per second; past -100 it jumps to 100, a 200-unit
		// loop.
		z = transform.position.z - 100 * Time.deltaTime;
		v3 = transform.position;
		v3.z = z;
		transform.position = v3;
		if (transform.position.z >= -100)
		{
		}
		else
		{
			double num0;
			float z_1;
			num0 = 100;
			v3_1 = transform.position;
			z_1 = (float) num0;
			v3_1.z = z_1;
			transform.position = v3_1;
		}
	}

	public virtual void Main()
	{
	}
}
