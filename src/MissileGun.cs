/*
 * Runs the missile launcher. Each frame it reads fire input into Mp and takes the Sensor's current
 * target. It builds a lock over lockOnTime seconds, sped up by lockOnSpeed. While locking, a
 * reticle of side Tx, drawn in OnGUI, shrinks around the target's screen position from the screen
 * height to a quarter of it. A shot spends one of missileNum and passes the target to the missile
 * only once locked.
 */
using UnityEngine;


[System.Serializable]
public class MissileGun : MonoBehaviour {
		public GameObject missilePf;
		public GameObject missileSound;
		private float timer = 0;
		private int Mp;
		public GameObject sensorObj;
		private GameObject targetObj;
		public Camera cameraObj;
		private bool targetCatch =false;
		private bool lockON = false;
		private float timer2 = 0;
		private float Tx = 100;
		private float lockOnTime = 3;
		public float lockOnSpeed = 1.0f;
		public int missileNum = 3;
		private bool seON = false;
		private int sw;
		private int sh;
		public GUIStyle labelStyle1;
		private Vector3 targetPos;
		public Texture2D lockOn1Tx;
		public Texture2D lockOn2Tx;
		void  Start (){
		sw = Screen.width;
		sh = Screen.height;
		// Font scales from 33 at a screen height of 480; at sh 960 it becomes 66.
		labelStyle1.fontSize = 33 * sh/480;
		Tx = sh;
		
		int savedMissileNum = PlayerPrefs.GetInt("MonsterCar_M_missileNum");
		float savedLockOnSpeed = PlayerPrefs.GetFloat("MonsterCar_M_lockOnSpeed");
		// A stored zero, which is also what a missing key returns, keeps the inspector value.
		if(savedMissileNum != 0)
		missileNum = savedMissileNum;
		
		if(savedLockOnSpeed != 0)
		lockOnSpeed = savedLockOnSpeed;
		}

		void  Update (){
		timer += Time.deltaTime;
		TouchPosition2();
		if(sensorObj.GetComponent<Sensor>().targetAI != null)
		targetCatch = true;
		else
		targetCatch = false;
		
		if(targetCatch == true && missileNum >0){
		targetObj = sensorObj.GetComponent<Sensor>().targetAI;
		screenPoint();
		timer2 += Time.deltaTime * lockOnSpeed;
		
		if(!(timer2 > lockOnTime))
		Tx = sh/4 + sh*3/4*(lockOnTime - timer2)/lockOnTime;
		}
		else{
		// Losing the target or running out of missiles resets lock progress and reticle size.
		targetObj = null;
		timer2 = 0;
		Tx = sh;
		}
		
		if(timer2 > lockOnTime){
		lockON = true;
		Tx = sh/4;
		}
		else{
		lockON = false;
		}
		
		if(Mp == 1 && missileNum >0){
		GameObject clone = (GameObject)Instantiate(missilePf,transform.position,transform.rotation);
		
		// An unlocked shot gets no target, so the Missile keeps flying straight.
		if(targetObj != null && lockON == true)
		 clone.GetComponent<Missile>().target = targetObj;
		
		Instantiate(missileSound,transform.position,transform.rotation);
		timer = 0;
		missileNum--;
		}
		
		// seON records whether the lock tone is playing, so Play and Stop run only when the lock
		// state changes.
		if(lockON == true && seON == false){
		audio.Play();
		seON = true;
		}
		if(lockON == false && seON == true){
		audio.Stop();
		seON = false;
		}
		}
		
		public virtual void  screenPoint (){
		
		
		targetPos = cameraObj.WorldToScreenPoint(targetObj.transform.position);
		}
		
		void  OnGUI (){
		// GUI y runs downward, so sh minus the screen point's y flips it, and subtracting Tx/2
		// centres the rect on the target.
		if(targetCatch == true && lockON == false && missileNum > 0)
		GUI.DrawTexture(new Rect (targetPos.x- Tx/2 ,sh - targetPos.y -Tx/2 ,Tx ,Tx),lockOn1Tx);
		if(lockON == true)
		GUI.DrawTexture(new Rect (targetPos.x - Tx/2 ,sh - targetPos.y -Tx/2 ,Tx ,Tx),lockOn2Tx);
		
		GUI.Label(new Rect (sw*1/2,sh,0,0),"Missile: " + string.Format("{0:D2}", missileNum),labelStyle1);
		}
		public virtual void  TouchPosition1 (){
		if(SystemInfo.operatingSystem.Contains("Android") && timer > 3){
		Mp = 0;
		for(int i = 0; i < Input.touchCount; i++){
		if(Input.touchCount > 0){
		if((Input.GetTouch(i).position.x>sw*5/6 )
		&& (Input.GetTouch(i).position.y<sh/4 )
		){
		Mp = 1;
		}
		}
		
		}
		}
		else{
		Mp =0;
		if(Input.GetKey("s") && timer > 3){
		Mp = 1;
		}
		}
		}
		public virtual void  TouchPosition2 (){
		if(SystemInfo.operatingSystem.Contains("Android") && timer > 3){
		Mp = 0;
		for(int i = 0; i < Input.touchCount; i++){
		if(Input.touchCount > 0){
		// Fire zone is x between 4/6 and 5/6 of the width and y between 1/5 and 2/5 of the height,
		// directly above Gun's zone.
		if((Input.GetTouch(i).position.x>sw*4/6 )
		&& (Input.GetTouch(i).position.x<sw*5/6 )
		&& (Input.GetTouch(i).position.y<sh*2/5 )
		&& (Input.GetTouch(i).position.y>sh*1/5 )
		){
		Mp = 1;
		}
		}
		
		}
		}
		else{
		Mp =0;
		if(Input.GetKey("s") && timer > 3){
		Mp = 1;
		}
		}
		}
		public virtual void  TouchPosition3 (){
		if(SystemInfo.operatingSystem.Contains("Android") && timer > 3){
		Mp = 0;
		for(int i = 0; i < Input.touchCount; i++){
		if(Input.touchCount > 0){
		if((Input.GetTouch(i).position.x>sw*0/6 )
		&& (Input.GetTouch(i).position.x<sw*1/6 )
		&& (Input.GetTouch(i).position.y<sh*1/4 )
		&& (Input.GetTouch(i).position.y>sh*0/4 )
		){
		Mp = 1;
		}
		}
		
		}
		}
		else{
		Mp =0;
		if(Input.GetKey("s") && timer > 3){
		Mp = 1;
		}
		}
		}
}
