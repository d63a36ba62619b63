/*
 * Runs the endless fight mode. Three rivals are kept on the field at all times, and each
 * replacement takes the next speed and torque from two difficulty tables and adds to the score.
 * When the player car's HP reaches zero, the car explodes and DataJyunban merges the score into a
 * top-five table in PlayerPrefs. Three seconds later time freezes behind a result panel that
 * appears in timed steps. Back or Retry from the pause menu also records the score.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GameController2 : MonoBehaviour
{
	public int gameMode;//0:game, 1:game over, 2:result shown
	
	public GameObject mainCar;
	
	public GameObject RivalCarPf;
	/// <summary>
	/// Counts the replacement rivals and indexes both difficulty tables; it stops growing at 68.
	/// </summary>
	private int countR;
	private int point;
	
	private int CarHpoint;
	private bool CarDead;
	
	public GameObject BombFire;
	public GameObject brokenCar;
	public GameObject bombSound;
	public GameObject pushSound;
	public GameObject goFightSound;

	private float timer2;
	
	/// <summary>
	/// The stored top five scores, highest first. DataJyunban keeps them in this order.
	/// </summary>
	private int d1;
	private int d2;
	private int d3;
	private int d4;
	private int d5;
	/// <summary>
	/// Set when this run's score beats the previous best, d1.
	/// </summary>
	private bool newRecord;
	
	private int sw;
	private int sh;
	public GUIStyle labelStyle1;
	public GUIStyle labelStyle2;
	public GUIStyle labelStyle3;
	public GUIStyle labelStyle4;
	public GUIStyle labelStyle5;
	public GUIStyle labelStyle6;
	public GUIStyle labelStyle7;
	public Texture2D mainBack;

	private int dataON;
	private int Teishi;
	/// <summary>
	/// Rival top speed per spawn, with torque in the next table. Both tables have 70 entries, and
	/// because countR is capped, index 68 is the last one used.
	/// </summary>
	private float[] R_topSpeedXs = new float[] {140, 140, 140, 140, 140, 145, 145, 145, 145, 145, 150, 150, 150, 150, 150, 155, 155, 155, 155, 155, 160, 160, 160, 160, 160, 165, 165, 165, 165, 165, 170, 170, 170, 170, 170, 175, 175, 175, 175, 175, 180, 180, 180, 180, 180, 185, 185, 185, 185, 185, 190, 190, 190, 190, 190, 195, 195, 195, 195, 195, 200, 200, 200, 200, 200, 200, 200, 200, 200, 200 };
	private float[] R_maxTorqueXs = new float[] {30, 30, 30, 30, 30, 31, 31, 31, 31, 31, 32, 32, 32, 32, 32, 33, 33, 33, 33, 33, 34, 34, 34, 34, 34, 35, 35, 35, 35, 35, 36, 36, 36, 36, 36, 37, 37, 37, 37, 37, 38, 38, 38, 38, 38, 39, 39, 39, 39, 39, 40, 40, 40, 40, 40, 41, 41, 41, 41, 41, 42, 42, 42, 42, 42, 43, 43, 43, 43, 43 };
	
	public void Awake ()
	{
		int gty = PlayerPrefs.GetInt("MonsterCar_GameType");
		// The controller is kept only when the stored game type is 2; otherwise its whole game
		// object is destroyed.
		if(gty!=2){Destroy(this.gameObject);}
	}
	
	
	// Use this for initialization
	public void Start ()
	{
		sw = Screen.width ;
		sh = Screen.height ;

		//label size modification
		labelStyle2.fontSize = 28*sh/480 ;
		// These are the same height-scaled font sizes as in stage mode. For example, 55*sh/480
		// gives 82 at sh=720, since integer division drops the remainder.
		labelStyle4.fontSize = 28*sh/480 ;
		labelStyle5.fontSize = 55*sh/480 ;
		labelStyle6.fontSize = 33*sh/480 ;
		labelStyle7.fontSize = 22*sh/480 ;
			
		// The opening three rivals all use the first table entry, and they neither advance countR
		// nor add to the score.
		for (int i = 0; i < 3; i++)
		{
			GameObject AICar = (GameObject)Instantiate(RivalCarPf, new Vector3(0,2,200), transform.rotation);
			AICar.GetComponent<AICar>().topSpeed=R_topSpeedXs[0] ;
			AICar.GetComponent<AICar>().maxTorque=R_maxTorqueXs[0] ;
		}
		// Missing keys read as 0, so an empty table starts as five zeros.
		d1 = PlayerPrefs.GetInt("MonsterCar_Game2_d1");
		d2 = PlayerPrefs.GetInt("MonsterCar_Game2_d2");
		d3 = PlayerPrefs.GetInt("MonsterCar_Game2_d3");
		d4 = PlayerPrefs.GetInt("MonsterCar_Game2_d4");
		d5 = PlayerPrefs.GetInt("MonsterCar_Game2_d5");
		Instantiate(goFightSound, new Vector3(0, 0, 0), Quaternion.identity);
	}
	
	// Update is called once per frame
	public void Update ()
	{
		if(!CarDead){CarHpoint = mainCar.GetComponent<CarController>().Hpoint;}
		
		// Adds one rival per frame whenever fewer than three are alive; no total cap exists, so
		// spawns continue for as long as the player lives.
		if(GameObject.FindGameObjectsWithTag("AI").Length<3 && gameMode==0)
		{
			GameObject AICar = (GameObject)Instantiate(RivalCarPf, new Vector3(0,2,200), transform.rotation);
			AICar.GetComponent<AICar>().topSpeed=R_topSpeedXs[countR] ;
			AICar.GetComponent<AICar>().maxTorque=R_maxTorqueXs[countR] ;
			// countR goes up before scoring: the first replacement scores 1000+100*1 = 1100 and
			// the second 1200. From the 68th on, each one adds 7800 and gets a speed of 200 and a
			// torque of 43.
			if(countR<68){countR++;}
			point += 1000+100*countR;
		}
		
		if(!CarDead && CarHpoint<=0 && gameMode==0)
		{
			Instantiate(BombFire, mainCar.transform.position,transform.rotation);
			Instantiate(brokenCar,mainCar.transform.position,mainCar.transform.rotation);
			Instantiate(bombSound, mainCar.transform.position, transform.rotation);
			Destroy(mainCar);
			CarDead = true;
			gameMode=1;
			// The score is merged into the top-five table when the car dies.
			DataJyunban();
		}

		// timer2 grows only in mode 1, so it stops just past 3 once time is frozen.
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
		GUI.Box(new Rect(sw*1/5, sh/120, sw*CarHpoint/50, sh*1/16), "", labelStyle1);
		// {0:D7} pads the score to seven digits, so 1100 shows as 0001100.
		GUI.Label(new Rect(sw * 1.5f / 5, sh/120, 0, 0), "HP:" + CarHpoint + "\n" + string.Format("{0:D7}",point) + "pts", labelStyle2);

		GUI.Label(new Rect(sw * 0.7f / 10, sw * 1.15f / 10, 0, 0), "FIGHT MODE" , labelStyle7);
		
		GUI.DrawTexture(new Rect(0,0,sw,sh), mainBack);
		if (GUI.Button (new Rect (sw*0/10, sw*1/10, sh*1/8, sh*1/8), "", labelStyle3) && gameMode==0 && Teishi==0){
			Instantiate(pushSound, new Vector3(0, 0, 0), Quaternion.identity);
			Teishi=1;
			Time.timeScale=0;
		}
		if (Teishi==1 && gameMode==0){
			if (GUI.Button (new Rect (sw*1.5f/6, sh*6.5f/8, sw/6, sh/8), "BACK", labelStyle4)){
				Instantiate(pushSound, new Vector3(0, 0, 0), Quaternion.identity);
				// timeScale must be 1 again, or the scaled-time wait in the coroutine would never
				// finish.
				Time.timeScale=1;
				Teishi=0;
				StartCoroutine(GoFirst());
				// The load waits half a second, so the current score is saved before the scene
				// changes.
				DataJyunban();
			}
			if (GUI.Button (new Rect (sw*2.5f/6, sh*6.5f/8, sw/6, sh/8), "RESUME", labelStyle4)){
				Instantiate(pushSound, new Vector3(0, 0, 0), Quaternion.identity);
				Time.timeScale=1;
				Teishi=0;
			}
			if (GUI.Button (new Rect (sw*3.5f/6, sh*6.5f/8, sw/6, sh/8), "RETRY", labelStyle4)){
				Instantiate(pushSound, new Vector3(0, 0, 0), Quaternion.identity);
				Time.timeScale=1;
				Teishi=0;
				StartCoroutine(GoRetry());
				DataJyunban();
			}
		}

		if (GUI.Button (new Rect (sw*0/10, sw*1/10+sh*1/8, sh*1/8, sh*1/8), "", labelStyle3) && gameMode==0 && Teishi==0){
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
		
		if(gameMode==1 || gameMode==2){
			if (timer2>1){
				GUI.Box(new Rect(sw*1/4, sh*1/4, sw*1/2, sh*1/2), "");
			}
			if (timer2>2){
				GUI.Label(new Rect(sw * 1 / 2, sh * 3 / 8, 0, 0), "GAME OVER", labelStyle5);
				// The count shows countR, which stops at 68 and leaves out the opening three
				// rivals.
				if(timer2>2.2f){GUI.Label(new Rect(sw * 1 / 2, sh * 4 / 8, 0, 0), "ENEMY COUNT: " + countR, labelStyle6);}
				if(timer2>2.4f){
					// newRecord was set inside DataJyunban by comparing against the old best.
					if(newRecord==true){
						GUI.Label(new Rect(sw * 1 / 2, sh * 5 / 8, 0, 0), "NEW RECORD!  " + point + " Pts", labelStyle6);
					}else{
						GUI.Label(new Rect(sw * 1 / 2, sh * 5 / 8, 0, 0), point + " Pts", labelStyle6);
					}
				}
				if(timer2>2.8f){
					if (GUI.Button (new Rect (sw*1.5f/6, sh*6.5f/8, sw/6, sh/8), "BACK", labelStyle4)){
						Instantiate(pushSound, new Vector3(0, 0, 0), Quaternion.identity);
						Time.timeScale=1;
						Teishi=0;
						StartCoroutine(GoFirst());
					}
					if (GUI.Button (new Rect (sw*3.5f/6, sh*6.5f/8, sw/6, sh/8), "RETRY", labelStyle4)){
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
	/// Merges point into the top five. The six values are sorted ascending, the five largest are
	/// written back highest first, and the smallest is dropped. For example, a table of
	/// 900,500,300,0,0 and a point of 400 becomes 900,500,400,300,0.
	/// </summary>
	public void DataJyunban(){
		if (point>d1){newRecord=true;}
		UnityScript.Lang.Array array = new UnityScript.Lang.Array();
		array.push(d1, d2, d3, d4, d5, point);
		array.sort();
		
		// After the ascending sort, index 5 holds the largest value; index 0, the smallest, is
		// discarded.
		d1   = (int)array[5];
		d2   = (int)array[4];
		d3   = (int)array[3];
		d4   = (int)array[2];
		d5   = (int)array[1];
		
		PlayerPrefs.SetInt("MonsterCar_Game2_d1", d1);
		PlayerPrefs.SetInt("MonsterCar_Game2_d2", d2);
		PlayerPrefs.SetInt("MonsterCar_Game2_d3", d3);
		PlayerPrefs.SetInt("MonsterCar_Game2_d4", d4);
		PlayerPrefs.SetInt("MonsterCar_Game2_d5", d5);
		dataON = 1;
	}	
	
	/// <summary>
	/// Loads the First scene after half a second of scaled time.
	/// </summary>
	public IEnumerator GoFirst(){
		yield return new WaitForSeconds (0.5f);
		Application.LoadLevel("First");
	}
	
	/// <summary>
	/// Reloads the Main scene after the same delay, which starts a new run.
	/// </summary>
	public IEnumerator GoRetry(){
		yield return new WaitForSeconds (0.5f);
		Application.LoadLevel("Main");
	}		
}
