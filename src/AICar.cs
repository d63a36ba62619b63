using UnityEngine;
using System.Collections;

[System.Serializable]
public class AICar : MonoBehaviour
{
	public WheelCollider wheelFL;
	public WheelCollider wheelFR;
	public WheelCollider wheelRL;
	public WheelCollider wheelRR;
	
	public float topSpeed;
	public float maxTorque;
	public float maxSteer = 20;
	public int Hpoint = 10;
	public float currentSpeed;
	
	// Set by BreakingSector, which also handles the brakes.
	public bool inSector;
	public bool isBreaking;
	
	public GameObject BombFire;
	public GameObject brokenCar;
	public GameObject bombSound;
	
	private GameObject CarObj;
	
	// Use this for initialization
	public void Start ()
	{
		CarObj = GameObject.FindGameObjectWithTag("Car");
	}
	
	// Update is called once per frame
	public void Update ()
	{
		currentSpeed = 2*Mathf.PI*wheelRL.radius*wheelRL.rpm*60/1000;
		
		float torque = 0;
		if(CarObj != null){
			// Steers toward the player's car, full lock when it is straight to the side.
			Vector3 target = transform.InverseTransformPoint(CarObj.transform.position);
			wheelFL.steerAngle = maxSteer*target.x/target.magnitude;
			wheelFR.steerAngle = wheelFL.steerAngle;
			if(currentSpeed < topSpeed && !inSector){torque = maxTorque;}
		}
		wheelRL.motorTorque = torque;
		wheelRR.motorTorque = torque;
	}
	
	public void OnCollisionEnter (Collision other)
	{
		if(other.gameObject.GetComponent<Bullet>() != null){Hpoint -= 1;}
		if(other.gameObject.GetComponent<Missile>() != null){Hpoint -= 5;}
		
		// Once destroyed the rival gets no more collisions, so this runs once.
		if(Hpoint <= 0){
			Instantiate(BombFire, transform.position, transform.rotation);
			Instantiate(brokenCar, transform.position, transform.rotation);
			Instantiate(bombSound, transform.position, transform.rotation);
			Destroy(gameObject);
			// Only stage mode has a GameController counting kills.
			GameController gameController = (GameController)FindObjectOfType(typeof(GameController));
			if(gameController != null){gameController.RivalDead++;}
		}
	}
}
