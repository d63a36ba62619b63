/*
 * Runs one stage-mode match. Start reads the stage, the rival settings and the coin total from
 * PlayerPrefs and spawns the first rivals. Update reads the player car's HP, tops up the rivals
 * and decides win or loss. OnGUI draws the HUD, the pause menu, the flip button and a result panel
 * that appears in timed steps. gameMode goes from 0 to 1 when the match ends and from 1 to 2 three
 * seconds later, when time is frozen. A win adds coins and may raise the best cleared stage in
 * PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GameController : MonoBehaviour
{
	public int gameMode;//0:game, 1:game over, 2:result shown
	public int win_lost; //0:other, 1:win, 2:lost
	
	public GameObject mainCar;
	
	public GameObject RivalCarPf;
	private float R_topSpeed;
	private float R_maxTorque;
	/// <summary>
	/// The number of rivals kept alive at once; Start overwrites it from PlayerPrefs, so the
	/// Inspector value is replaced at run time.
	/// </summary>
	public int rivalCarNum = 1;
	/// <summary>
	/// rivalCarCount counts every rival spawned this match, and spawning stops once it reaches
	/// rivalCarNumMax.
	/// </summary>
	private int rivalCarNumMax;
	private int rivalCarCount;
	public int RivalDead;
	
	/// <summary>
	/// Copied from the car's CarController every frame while the car lives, then left at its last
	/// value after the car is destroyed.
	/// </summary>
	private int CarHpoint;
	private bool CarDead;
	
	private int StageNum;
	private int StageWin;
	
	private int coinNum;
	private int getCoin;

	public GameObject BombFire;
	public GameObject brokenCar;
	public GameObject bombSound;
	public GameObject pushSound;
	public GameObject goFightSound;
	
	private float timer;
	private float timer2;
	
	private int sw;
	private int sh;
	public GUIStyle labelStyle1;
	public GUIStyle labelStyle2;
	public GUIStyle labelStyle3;
	public GUIStyle labelStyle4;
	public GUIStyle labelStyle5;
	public GUIStyle labelStyle6;
	public GUIStyle labelStyle7;
	public GUIStyle labelStyle8;
	public Texture2D mainBack;

	/// <summary>
	/// Set to 1 while the pause menu is open; the pause and flip buttons only act while it is 0.
	/// </summary>
	private int Teishi;
	
	public void Awake ()
	{
		// Only a stored game type of 1 keeps this controller. Any other value, including 0 when
		// the key was never set, destroys its whole game object.
		int gty = PlayerPrefs.GetInt("MonsterCar_GameType");
		if(gty!=1){Destroy(this.gameObject);}
	}
	
	
	// Use this for initialization
	public void Start ()
	{
		sw = Screen.width ;
		sh = Screen.height ;
		
		//label size modification
		labelStyle2.fontSize = 28*sh/480 ;
		// Font sizes scale with screen height against a 480-pixel base. The multiplication happens
		// first in integer math, so at sh=720 a size of 28 becomes 28*720/480 = 42.
		labelStyle3.fontSize = 28*sh/480 ;
		labelStyle5.fontSize = 55*sh/480 ;
		labelStyle6.fontSize = 38*sh/480 ;
		labelStyle7.fontSize = 38*sh/480 ;
		labelStyle8.fontSize = 22*sh/480 ;

		StageNum = PlayerPrefs.GetInt("MonsterCar_StageNum");
		StageWin = PlayerPrefs.GetInt("MonsterCar_StageWin");
		
		R_topSpeed = PlayerPrefs.GetFloat("MonsterCar_R_topSpeed");
		R_maxTorque = PlayerPrefs.GetFloat("MonsterCar_R_maxTorque");
		
		rivalCarNum = PlayerPrefs.GetInt("MonsterCar_R_rivalCarNum");
		rivalCarNumMax = PlayerPrefs.GetInt("MonsterCar_R_rivalCarNumMax");
		
		coinNum = PlayerPrefs.GetInt("MonsterCar_coinNum");
		
		// Every rival in the first wave spawns at the same point with the stage's top speed and
		// torque, and each one counts toward rivalCarCount.
		for (int i = 0; i < rivalCarNum; i++)
		{
			GameObject AICar = (GameObject)Instantiate(RivalCarPf, new Vector3(0,2,200), transform.rotation);
			AICar.GetComponent<AICar>().topSpeed=R_topSpeed ;
			AICar.GetComponent<AICar>().maxTorque=R_maxTorque ;
			rivalCarCount++;
		}
		Instantiate(goFightSound, new Vector3(0, 0, 0), Quaternion.identity);
	}
	
	// Update is called once per frame
	public void Update ()
	{
		if(!CarDead){CarHpoint = mainCar.GetComponent<CarController>().Hpoint;}
		if(gameMode==0){timer += Time.deltaTime;}
		
		// Adds at most one rival per frame, while fewer than rivalCarNum are alive and the total
		// spawned is still below rivalCarNumMax.
		if(GameObject.FindGameObjectsWithTag("AI").Length<rivalCarNum && rivalCarCount<rivalCarNumMax && gameMode==0)
		{
			GameObject AICar = (GameObject)Instantiate(RivalCarPf, new Vector3(0,2,200), transform.rotation);
			AICar.GetComponent<AICar>().topSpeed=R_topSpeed ;
			AICar.GetComponent<AICar>().maxTorque=R_maxTorque ;
			rivalCarCount++;
		}
		
		// The CarDead flag makes the explosion run only once. Destroying mainCar here is why
		// Update stops reading HP at its top.
		if(!CarDead && CarHpoint<=0 && gameMode==0)
		{
			Instantiate(BombFire, mainCar.transform.position,transform.rotation);
			Instantiate(brokenCar,mainCar.transform.position,mainCar.transform.rotation);
			Instantiate(bombSound, mainCar.transform.position, transform.rotation);
			Destroy(mainCar);
			CarDead = true;
			win_lost = 2;
			gameMode = 1;
		}
		
		if(GameObject.FindGameObjectsWithTag("AI").Length==0 && gameMode==0)
		{
			win_lost = 1;
			gameMode = 1;
			int timeZan = (int)timer;
			int timeBonus;
			// The time bonus shrinks linearly to zero at 300 seconds. For example, stage 3 cleared
			// in 120 s gives a bonus of 3*100*180/300 = 180, so getCoin = 300 + 180 = 480.
			if (timeZan<=300){timeBonus = StageNum*100*(300-timeZan)/300;}else{timeBonus=0;}
			getCoin = StageNum*100 + timeBonus;
			coinNum = coinNum + getCoin;
			PlayerPrefs.SetInt("MonsterCar_coinNum", coinNum);
			
			// The stored best stage is only ever raised; clearing an earlier stage leaves it
			// unchanged.
			if (StageWin<StageNum)
			{
				StageWin=StageNum;
				PlayerPrefs.SetInt("MonsterCar_StageWin", StageWin);
			}
		}
		
		// timer2 grows only in mode 1, so it stops just past 3 once time is frozen; OnGUI uses it
		// to time the result panel.
		if(gameMode==1){
			timer2 += Time.deltaTime;
			if (timer2>3){
				Time.timeScale=0;
				gameMode = 2;
			}
		}
	}
	
	public void OnGUI()
	{
		// The HP bar width is sw*CarHpoint/50 in integer math. For example, 40 HP on an
		// 800-pixel-wide screen gives 640 pixels.
		GUI.Box(new Rect(sw*1/5, sh/120, sw*CarHpoint/50, sh*1/16), "", labelStyle4);
		int timeZan = (int)timer;
		GUI.Label(new Rect(sw * 1.5f / 5, sh/120, 0, 0), "HP:" + CarHpoint + "\nTIME:" + string.Format("{0:D3}",timeZan) + "\n" + RivalDead + "/" + rivalCarNumMax, labelStyle3);
		
		GUI.Label(new Rect(sw * 0.7f / 10, sw * 1.15f / 10, 0, 0), "STAGE MODE" , labelStyle8);
		
		GUI.DrawTexture(new Rect(0,0,sw,sh), mainBack);
		// GUI.Button comes first in the condition, so the button is drawn every frame even when
		// the mode or the pause state ignores the click.
		if (GUI.Button (new Rect (sw*0/10, sw*1/10, sh*1/8, sh*1/8), "", labelStyle1) && gameMode==0 && Teishi==0){
			Instantiate(pushSound, new Vector3(0, 0, 0), Quaternion.identity);
			Teishi=1;
			Time.timeScale=0;
		}
		if (Teishi==1 && gameMode==0){
			if (GUI.Button (new Rect (sw*1.5f/6, sh*6.5f/8, sw/6, sh/8), "BACK", labelStyle2)){
				Instantiate(pushSound, new Vector3(0, 0, 0), Quaternion.identity);
				// timeScale goes back to 1 before the coroutine starts, because WaitForSeconds
				// counts scaled time and would never finish at timeScale 0.
				Time.timeScale=1;
				Teishi=0;
				StartCoroutine(GoMenu());
			}
			if (GUI.Button (new Rect (sw*2.5f/6, sh*6.5f/8, sw/6, sh/8), "RESUME", labelStyle2)){
				Instantiate(pushSound, new Vector3(0, 0, 0), Quaternion.identity);
				Time.timeScale=1;
				Teishi=0;
			}
			if (GUI.Button (new Rect (sw*3.5f/6, sh*6.5f/8, sw/6, sh/8), "RETRY", labelStyle2)){
				Instantiate(pushSound, new Vector3(0, 0, 0), Quaternion.identity);
				Time.timeScale=1;
				Teishi=0;
				StartCoroutine(GoRetry());
			}

		}

		// Flip button: lifts the car 2 units and clears its local x and z rotation, so only its
		// heading is kept.
		if (GUI.Button (new Rect (sw*0/10, sw*1/10+sh*1/8, sh*1/8, sh*1/8), "", labelStyle1) && gameMode==0 && Teishi==0){
			Instantiate(pushSound, new Vector3(0, 0, 0), Quaternion.identity);
			var cp0 = mainCar.transform.position;
			cp0.y = mainCar.transform.position.y + 2;
			mainCar.transform.position = cp0;
			
			var cp1 = mainCar.transform.localEulerAngles;
			cp1.z = 0;
			mainCar.transform.localEulerAngles = cp1;
			
			var cp2 = mainCar.transform.localEulerAngles;
			cp2.x = 0;
			mainCar.transform.localEulerAngles = cp2;
		}

		// The panel builds up as timer2 grows: the box after 1 s, the title after 2 s, the details
		// at 2.2 s and 2.4 s, and the buttons at 2.8 s.
		if(gameMode==1 || gameMode==2){
			if (timer2>1){
				GUI.Box(new Rect(sw*1/4, sh*1/4, sw*1/2, sh*1/2), "");
			}
			if (timer2>2){
				if(win_lost==1){
					GUI.Label(new Rect(sw * 1 / 2, sh * 3 / 8, 0, 0), "YOU WIN", labelStyle5);
					// timer stops once gameMode leaves 0, so timeZan here is the clear time.
					if(timer2>2.2f){GUI.Label(new Rect(sw * 1 / 2, sh * 4 / 8, 0, 0), "CLEAR TIME: "+ timeZan, labelStyle7);}
					if(timer2>2.4f){GUI.Label(new Rect(sw * 1 / 2, sh * 5 / 8, 0, 0), getCoin + " COIN GET", labelStyle6);}
				}
				if(win_lost==2){
					GUI.Label(new Rect(sw * 1 / 2, sh * 3 / 8, 0, 0), "YOU LOST", labelStyle5);
				}
				if(timer2>2.8f){
					if (GUI.Button (new Rect (sw*1.5f/6, sh*6.5f/8, sw/6, sh/8), "BACK", labelStyle2)){
						Instantiate(pushSound, new Vector3(0, 0, 0), Quaternion.identity);
						Time.timeScale=1;
						Teishi=0;
						StartCoroutine(GoMenu());
					}
					if (GUI.Button (new Rect (sw*3.5f/6, sh*6.5f/8, sw/6, sh/8), "RETRY", labelStyle2)){
						Instantiate(pushSound, new Vector3(0, 0, 0), Quaternion.identity);
						Time.timeScale=1;
						Teishi=0;
						StartCoroutine(GoRetry());
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Waits half a second of scaled time, then loads the Menu scene.
	/// </summary>
	public IEnumerator GoMenu(){
		yield return new WaitForSeconds (0.5f);
		Application.LoadLevel("Menu");
	}
	/// <summary>
	/// Waits the same delay, then reloads the Main scene for another attempt.
	/// </summary>
	public IEnumerator GoRetry(){
		yield return new WaitForSeconds (0.5f);
		Application.LoadLevel("Main");
	}		
}
