using UnityEngine;
using System.Collections;

[System.Serializable]
public class CarController : MonoBehaviour
{
	public WheelCollider wheelFL;
	public WheelCollider wheelFR;
	public WheelCollider wheelRL;
	public WheelCollider wheelRR;
	
	public float topSpeed = 140;
	public float maxTorque = 30;
	public float maxSteer = 20;
	public int Hpoint = 5;
	public float currentSpeed;
	
	private int sw;
	private int sh;
	
	// Use this for initialization
	public void Start ()
	{
		sw = Screen.width ;
		sh = Screen.height ;
		
		// The garage's stats; a stored zero, or no stored value, keeps the Inspector values.
		float savedTopSpeed = PlayerPrefs.GetFloat("MonsterCar_M_topSpeed");
		float savedMaxTorque = PlayerPrefs.GetFloat("MonsterCar_M_maxTorque");
		int savedHpoint = PlayerPrefs.GetInt("MonsterCar_M_Hpoint");
		if(savedTopSpeed != 0){topSpeed = savedTopSpeed;}
		if(savedMaxTorque != 0){maxTorque = savedMaxTorque;}
		if(savedHpoint != 0){Hpoint = savedHpoint;}
	}
	
	// Update is called once per frame
	public void Update ()
	{
		// km/h from the rear wheel: its circumference times rpm, per hour.
		currentSpeed = 2*Mathf.PI*wheelRL.radius*wheelRL.rpm*60/1000;
		
		float torque = 0;
		float steer = 0;
		if(SystemInfo.operatingSystem.Contains("Android")){
			// The free corners of the touch layout: steering at the bottom left, the pedal at the
			// bottom right beside the fire zones.
			for(int i = 0; i < Input.touchCount; i++){
				Vector2 p = Input.GetTouch(i).position;
				if(p.x < sw/6 && p.y < sh/4){steer = -maxSteer;}
				if(p.x > sw/6 && p.x < sw*2/6 && p.y < sh/4){steer = maxSteer;}
				if(p.x > sw*5/6 && p.y < sh/4){torque = maxTorque;}
			}
		}else{
			if(Input.GetKey("up")){torque = maxTorque;}
			if(Input.GetKey("down")){torque = -maxTorque;}
			if(Input.GetKey("left")){steer = -maxSteer;}
			if(Input.GetKey("right")){steer = maxSteer;}
		}
		if(currentSpeed >= topSpeed && torque > 0){torque = 0;}
		
		wheelRL.motorTorque = torque;
		wheelRR.motorTorque = torque;
		wheelFL.steerAngle = steer;
		wheelFR.steerAngle = steer;
	}
	
	public void OnCollisionEnter (Collision other)
	{
		// Each enemy bullet costs 1 HP; the controllers handle 0 HP.
		if(other.gameObject.GetComponent<tekiBullet>() != null){Hpoint--;}
	}
}
