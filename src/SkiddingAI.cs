/*
 * Shows skid marks, smoke and skid sound for the wheel this script is on. Start moves the smoke
 * below the wheel and hides the marks. Each Update then reads the WheelCollider's ground hit to
 * decide whether the wheel is skidding. The skidON flag makes the sound start only when a skid
 * begins.
 */
using UnityEngine;
using System;

[Serializable]
public class SkiddingAI : MonoBehaviour
{

	private float	currentFrictionValue;
	public float skidAt = 1.5f;

    bool skidON;
	public GameObject SkidObj;
	public GameObject skidSmoke;
	public float smokeDepth = 0.4f;
	

	public bool rearWheel;
	GameObject CarObj;
	float carDistance;
	bool audioIN;

	public void Start ()
	{
		skidSmoke.transform.position = transform.position;
		Vector3 smokePosition = skidSmoke.transform.position;
		smokePosition.y = smokePosition.y - smokeDepth;
		skidSmoke.transform.position = smokePosition;

		SkidObj.renderer.enabled = false;


		if(SkidObj.GetComponent< AudioSource > ().enabled == true){
			audioIN = true;
		} else {
			audioIN = false;
		}


		CarObj = GameObject.FindGameObjectWithTag("Car");
	
	}
	

	public void Update ()
	{
		WheelHit wheelHit = new WheelHit();
		
		GetComponent<WheelCollider>().GetGroundHit(out wheelHit);
		currentFrictionValue = Mathf.Abs(wheelHit.sidewaysSlip);
		float wheelSpeed = GetComponent<WheelCollider>().rpm;
        // A slip of -1.6 with skidAt 1.5 gives 1.6, which is a skid. Because && binds before ||,
        // the ground-contact check applies only to the slow rear-wheel case.
        if ( skidAt <= currentFrictionValue || (wheelSpeed < 300 && rearWheel == true) && wheelHit.collider)
        {

            
            if (!skidON)
            {	
            	
            	if(audioIN == true){
            		CarObjDistance();
	            	
	            	if(carDistance < 200){
	            		   SkidObj.audio.Play();
	                       // At a distance of 50 the volume is (200-50)/200 = 0.75. From 200
	                       // onward, no sound plays.
	                       SkidObj.audio.volume = (200-carDistance)/200;
		                }
	            	
	            }
	            skidON = true;
            }
			SkidObj.renderer.enabled = true;
			skidSmoke.particleEmitter.emit = true;

        } else {
            

	        SkidObj.renderer.enabled = false;
		   	
		   	if(audioIN == true){
	         	 SkidObj.audio.Stop();
	         }
			skidON = false;

			  skidSmoke.particleEmitter.emit = false;
        }
	}


	public void CarObjDistance (){

		// With no Car found, carDistance stays at its last value, which starts at 0 and gives full
		// volume.
		if(CarObj != null){
			carDistance = Vector3.Distance(CarObj.transform.position, transform.position);
		}
	}
}
