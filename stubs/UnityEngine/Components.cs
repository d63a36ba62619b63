// A stand-in for the Unity engine: plain sphere physics, wheels, sound, rendering and cameras.
using System.Collections.Generic;

namespace UnityEngine
{
	// A sphere of the given radius at its transform.
	public class Collider : Component
	{
		public float radius = 0.5f;
		public bool isTrigger;
	}

	public class Collision
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
	}

	static class Physics
	{
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		// No forces: it only reports colliders from different roots that start, go on or stop overlapping.
		internal static void Step()
		{
			var colliders = new List<Collider>();
			foreach (GameObject g in Engine.objects)
				foreach (Component c in g.components) if (c is Collider k) colliders.Add(k);
			touching.RemoveWhere(p => p.Item1.gameObject.gone || p.Item2.gameObject.gone);
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (a.gameObject.dying || b.gameObject.dying || a.transform.root == b.transform.root) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					bool overlap = Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius;
					bool was = touching.Contains((a, b));
					if (overlap && !was)
					{
						touching.Add((a, b));
						if (trigger) Tell(a, b, "OnTriggerEnter");
						else Tell(a, b, "OnCollisionEnter");
					}
					if (overlap && trigger) Tell(a, b, "OnTriggerStay");
					if (!overlap && was)
					{
						touching.Remove((a, b));
						if (trigger) Tell(a, b, "OnTriggerExit");
					}
				}
		}

		static void Tell(Collider a, Collider b, string message)
		{
			bool collision = message == "OnCollisionEnter";
			foreach (Component c in a.gameObject.components.ToArray())
				Engine.Send(c, message, collision ? new Collision { gameObject = b.gameObject } : b);
			foreach (Component c in b.gameObject.components.ToArray())
				Engine.Send(c, message, collision ? new Collision { gameObject = a.gameObject } : a);
		}
	}

	public struct WheelHit
	{
		public float sidewaysSlip;
		public Collider collider;
	}

	// No wheel motion: torques and steering are only stored; rpm and the ground hit are set from outside.
	public class WheelCollider : Component
	{
		public float motorTorque;
		public float brakeTorque;
		public float steerAngle;
		public float radius = 0.5f;
		public float rpm;
		public WheelHit groundHit;

		public bool GetGroundHit(out WheelHit hit)
		{
			hit = groundHit;
			return hit.collider != null;
		}
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		// Through its transform onto the screen, origin bottom-left; z is the distance in front.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = transform.InverseTransformPoint(position);
			float f = Screen.height / 2f / (float)System.Math.Tan(fieldOfView * System.Math.PI / 360);
			return new Vector3(Screen.width / 2f + p.x * f / p.z, Screen.height / 2f + p.y * f / p.z, p.z);
		}
	}
}
