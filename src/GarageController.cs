/*
 * Runs the garage screen, where saved coins buy upgrade grades from 0 to 10 for four car stats.
 * Start loads the grades and coins from PlayerPrefs. OnGUI draws the progress bars and buy
 * buttons, and a purchase needs two clicks. The first click checks the coins and opens a
 * confirmation board, with abcd set to the chosen stat. OK then deducts the cost, raises the grade
 * and calls DataIN. DataIN saves the grades, the coins and the stat values looked up from each
 * grade. BACK returns to the "First" scene after a short delay.
 */
using UnityEngine;
using System.Collections;

 [System.Serializable]
public class GarageController : MonoBehaviour {

	int sw;
	int sh;
	
	public GUIStyle labelStyle1;
	public GUIStyle labelStyle2;
	public GUIStyle labelStyle3;
	public GUIStyle labelStyle4;
	public GUIStyle labelStyle5;
	public GUIStyle labelStyle6;
	public GUIStyle labelStyle7;
	
	int coinNum;

	int speedGrade;
	int hpGrade;
	int missileGrade;
	int lockOnGrade;

	bool boardON;
	/// <summary>
	/// Picks the stat the confirmation board acts on: 0 is speed, 1 is HP, 2 is missile and 3 is
	/// lock-on. It also indexes abcdSt.
	/// </summary>
	int abcd;
	string[] abcdSt=new string[]{"MaxSpeed","HP","Missile Num","LockOn Time"};
	
	public GameObject pushSound;
	
	public GameObject gradeUpSound;
	
	/// <summary>
	/// When this is 1, OnGUI shows "Not Enough Coin", and Update clears it after 1.5 seconds.
	/// </summary>
	int notCoin=0;
	float timer=0;
	
	/// <summary>
	/// Holds the price of the next grade, indexed by the current grade. Grade 0 costs 2000 and
	/// grade 9 costs 20000. The buttons only appear below grade 10, so the index stays in range.
	/// </summary>
	int[] needCoin=new int[]{2000,4000,6000,8000,10000,12000,14000,16000,18000,20000};
	
	public Texture2D backTex;
	
	/// <summary>
	/// Each stat table has 11 entries, one for every grade from 0 to 10. speedGrade selects both
	/// the top speed and the torque.
	/// </summary>
	float[] M_topSpeedXs=new float[]
	{140.0f,145.0f,150.0f,155.0f,160.0f,165.0f,170.0f,175.0f,180.0f,190.0f,200.0f};
	float[] M_maxTorqueXs=new float[]
	{30.0f,31.0f,32.0f,33.0f,34.0f,35.0f,36.0f,37.0f,38.0f,40.0f,43.0f};
	int[] M_HpointXs=new int[]{5,6,7,8,9,10,11,12,13,14,15};
	int[] M_missileNumXs=new int[]{2,3,4,5,6,7,8,9,10,11,12};
	float[] M_lockOnSpeedXs=new float[]{1.0f,1.4f,1.8f,2.2f,2.6f,3.0f,3.4f,3.8f,4.2f,4.6f,5.0f};

	
	

	// Use this for initialization
	public virtual void Start () {
		sw=Screen.width;
		sh=Screen.height;
		
		// Font sizes scale from a 480-pixel-high layout using integer math. For example, at 960
		// pixels high the size is 26*960/480 = 52.
		labelStyle3.fontSize=26*sh/480;
		labelStyle4.fontSize=38*sh/480;
		labelStyle5.fontSize=28*sh/480;
		labelStyle6.fontSize=26*sh/480;
		labelStyle7.fontSize=55*sh/480;
		
		// If a key is missing, GetInt returns 0, so a fresh save starts at grade 0 with 0 coins.
		speedGrade=PlayerPrefs.GetInt("MonsterCar_Garage_a");
		hpGrade=PlayerPrefs.GetInt("MonsterCar_Garage_b");
		missileGrade=PlayerPrefs.GetInt("MonsterCar_Garage_c");
		lockOnGrade=PlayerPrefs.GetInt("MonsterCar_Garage_d");
		coinNum=PlayerPrefs.GetInt("MonsterCar_coinNum");	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
		if(notCoin==1){
			timer+=Time.deltaTime;
			if(timer>1.5f){
				notCoin=0;
				timer=0;
			}
		}
	
	}
	
	public virtual void OnGUI(){
		
		GUI.DrawTexture(new Rect(0,0,sw,sh),backTex);
		
		// Each bar is grade/15 of the screen width, starting at 4/15. At grade 10 it reaches
		// 14/15.
		GUI.Box(new Rect(sw*4/15,sh*3/16,sw*speedGrade/15,sh*1/16),"",labelStyle1);
		GUI.Box(new Rect(sw*4/15,sh*5.5f/16,sw*hpGrade/15,sh*1/16),"",labelStyle1);
		GUI.Box(new Rect(sw*4/15,sh*8/16,sw*missileGrade/15,sh*1/16),"",labelStyle1);
		GUI.Box(new Rect(sw*4/15,sh*10.5f/16,sw*lockOnGrade/15,sh*1/16),"",labelStyle1);
		
		// Draws 11 one-pixel tick lines, one at every grade boundary from 0 to 10.
		for(int i=0;i<11;i++){
			GUI.Box(new Rect(sw*4/15+sw*i/15,sh*2.5f/16,1,sh*9.5f/16),"",labelStyle2);
		}
		
		if(speedGrade<10){
				// The button is still drawn while the board is open, but those clicks are ignored.
				// Coins are only checked here and are not spent until OK is pressed.
				if(GUI.Button(new Rect(sw*0.5f/15,sh*2.5f/16,sw*3/15,sh*2/16),"MaxSpeed UP\n"+needCoin[speedGrade]+"coin",labelStyle3)&&!boardON){
					if(coinNum>=needCoin[speedGrade]){
					
					boardON=true;
					abcd=0;
					
					Instantiate(pushSound,new Vector3(0,0,0),Quaternion.identity);
					
					}else{
						notCoin=1;
					}
				}
			}else{
				GUI.Label(new Rect(sw*0.5f/15,sh*3.5f/16,0,0),"MaxSpeed Max",labelStyle5);
			}
			
		if(hpGrade<10){
				if(GUI.Button(new Rect(sw*0.5f/15,sh*5/16,sw*3/15,sh*2/16),"HP UP\n"+needCoin[hpGrade]+"coin",labelStyle3)&&!boardON){
					if(coinNum>=needCoin[hpGrade]){
					
					boardON=true;
					abcd=1;
					
					Instantiate(pushSound,new Vector3(0,0,0),Quaternion.identity);
					
					}else{
						notCoin=1;
					}
				}
			}else{
				GUI.Label(new Rect(sw*0.5f/15,sh*6/16,0,0),"HP Max",labelStyle5);
			}
			
		if(missileGrade<10){
				if(GUI.Button(new Rect(sw*0.5f/15,sh*7.5f/16,sw*3/15,sh*2/16),"Missile Num UP\n"+needCoin[missileGrade]+"coin",labelStyle3)&&!boardON){
					if(coinNum>=needCoin[missileGrade]){
					
					boardON=true;
					abcd=2;
					
					Instantiate(pushSound,new Vector3(0,0,0),Quaternion.identity);
					
					}else{
						notCoin=1;
					}
				}
			}else{
				GUI.Label(new Rect(sw*0.5f/15,sh*8.5f/16,0,0),"Missile Num Max",labelStyle5);
			}
			
		if(lockOnGrade<10){
				if(GUI.Button(new Rect(sw*0.5f/15,sh*10/16,sw*3/15,sh*2/16),"LockOn Time UP\n"+needCoin[lockOnGrade]+"coin",labelStyle3)&&!boardON){
					if(coinNum>=needCoin[lockOnGrade]){
					
					boardON=true;
					abcd=3;
					
					Instantiate(pushSound,new Vector3(0,0,0),Quaternion.identity);
					
					}else{
						notCoin=1;
					}
				}
			}else{
				GUI.Label(new Rect(sw*0.5f/15,sh*11/16,0,0),"LockOn Time Max",labelStyle5);
			}	
		
		GUI.Label(new Rect(sw*2/4,sh*14.5f/16,0,0),"== GARAGE ==",labelStyle4);
		
		GUI.Label(new Rect(sw*3/4,sh*13/16,0,0),"Player Coin: "+coinNum+" coin",labelStyle4);
		
		if(boardON==true){
			GUI.Box(new Rect(sw*1/4,sh*1/4,sw*2/4,sh*2/4),"");
			GUI.Label(new Rect(sw*1/2,sh*7/16,0,0),abcdSt[abcd]+"\nGrade UP OK?",labelStyle4);
			
			// The cost is taken at the current grade before the increment. For example, with 5000
			// coins at speedGrade 1, this leaves 1000 coins at grade 2.
			if(GUI.Button(new Rect(sw*4.5f/16,sh*9.5f/16,sw*3/16,sh*2/16),"OK",labelStyle3)){
				
				if(abcd==0){
					coinNum-=needCoin[speedGrade];
					speedGrade++;
				}
				if(abcd==1){
					coinNum-=needCoin[hpGrade];
					hpGrade++;
				}
				if(abcd==2){
					coinNum-=needCoin[missileGrade];
					missileGrade++;
				}
				if(abcd==3){
					coinNum-=needCoin[lockOnGrade];
					lockOnGrade++;
				}
				
				boardON=false;
				
				// DataIN has to run after the increment so that it saves the new grade and that
				// grade's stat values.
				DataIN();
				
				Instantiate(gradeUpSound,new Vector3(0,0,0),Quaternion.identity);
			}
			
			if(GUI.Button(new Rect(sw*8.5f/16,sh*9.5f/16,sw*3/16,sh*2/16),"CANCEL",labelStyle3)){
				boardON=false;
				
				Instantiate(pushSound,new Vector3(0,0,0),Quaternion.identity);
			}
		}	
		
		
		if(notCoin==1){
			GUI.Label(new Rect(sw*1/2,sh*1/2,0,0),"Not Enough Coin",labelStyle7);
		}
		
		
		if(GUI.Button(new Rect(sw*1/10,sh*6.5f/8,sw*1/6,sh*1/8),"BACK",labelStyle6)){
			
			
			Instantiate(pushSound,new Vector3(0,0,0),Quaternion.identity);
			
			StartCoroutine(GoFirst());
			
		}
		
		
		
	}
	
	/// <summary>
	/// Saves all four grades, the stat values read from the tables at those grades, and the coin
	/// count.
	/// </summary>
	public virtual void DataIN(){
	
		PlayerPrefs.SetInt("MonsterCar_Garage_a",speedGrade);
		PlayerPrefs.SetInt("MonsterCar_Garage_b",hpGrade);
		PlayerPrefs.SetInt("MonsterCar_Garage_c",missileGrade);
		PlayerPrefs.SetInt("MonsterCar_Garage_d",lockOnGrade);
		
		PlayerPrefs.SetFloat("MonsterCar_M_topSpeed",M_topSpeedXs[speedGrade]);
		PlayerPrefs.SetFloat("MonsterCar_M_maxTorque",M_maxTorqueXs[speedGrade]);
		
		PlayerPrefs.SetInt("MonsterCar_M_Hpoint",M_HpointXs[hpGrade]);
		
		PlayerPrefs.SetInt("MonsterCar_M_missileNum",M_missileNumXs[missileGrade]);
		PlayerPrefs.SetFloat("MonsterCar_M_lockOnSpeed",M_lockOnSpeedXs[lockOnGrade]);
		
		PlayerPrefs.SetInt("MonsterCar_coinNum",coinNum);
	
	}
	
	/// <summary>
	/// Waits 0.5 seconds, then loads the "First" scene.
	/// </summary>
	public virtual IEnumerator GoFirst(){
		
		yield return new WaitForSeconds(0.5f);
		
		Application.LoadLevel("First");
		
	}
}
