using UnityEngine;
using System.Collections;

/// <summary>
/// Title scene: opens stage mode, fight mode, the garage and the how-to pages, and shows the
/// fight-mode top five.
/// </summary>
[System.Serializable]
public class FirstController : MonoBehaviour
{
	private int sw;
	private int sh;
	public GUIStyle labelStyle1;
	public GUIStyle labelStyle2;
	public Texture2D backTex;
	public GameObject pushSound;
	
	private int[] ranking = new int[5];
	
	// Use this for initialization
	public void Start ()
	{
		sw = Screen.width ;
		sh = Screen.height ;
		
		//label size modification
		labelStyle1.fontSize = 38*sh/480 ;
		labelStyle2.fontSize = 28*sh/480 ;
		
		// The fight-mode table that GameController2 saves, best first.
		for (int i = 0; i < 5; i++)
		{
			ranking[i] = PlayerPrefs.GetInt("MonsterCar_Game2_d" + (i+1));
		}
	}
	
	public void OnGUI()
	{
		GUI.DrawTexture(new Rect(0,0,sw,sh), backTex);
		
		if (GUI.Button (new Rect (sw*1/10, sh*2/8, sw*3/10, sh/8), "STAGE MODE", labelStyle1)){
			Instantiate(pushSound, new Vector3(0, 0, 0), Quaternion.identity);
			StartCoroutine(GoMenu());
		}
		if (GUI.Button (new Rect (sw*1/10, sh*3.5f/8, sw*3/10, sh/8), "FIGHT MODE", labelStyle1)){
			Instantiate(pushSound, new Vector3(0, 0, 0), Quaternion.identity);
			// GameType 2 marks fight mode for the "Main" scene.
			PlayerPrefs.SetInt("MonsterCar_GameType", 2);
			StartCoroutine(GoMain());
		}
		if (GUI.Button (new Rect (sw*1/10, sh*5/8, sw*3/10, sh/8), "GARAGE", labelStyle1)){
			Instantiate(pushSound, new Vector3(0, 0, 0), Quaternion.identity);
			StartCoroutine(GoGarage());
		}
		if (GUI.Button (new Rect (sw*1/10, sh*6.5f/8, sw*3/10, sh/8), "HOW TO", labelStyle1)){
			Instantiate(pushSound, new Vector3(0, 0, 0), Quaternion.identity);
			StartCoroutine(GoHowTo());
		}
		
		GUI.Label(new Rect(sw*6/10, sh*2/8, 0, 0), "FIGHT MODE TOP 5", labelStyle2);
		for (int i = 0; i < 5; i++)
		{
			GUI.Label(new Rect(sw*6/10, sh*(3+i)/8, 0, 0), (i+1) + ". " + string.Format("{0:D7}", ranking[i]) + "pts", labelStyle2);
		}
	}
	
	public IEnumerator GoMenu(){
		yield return new WaitForSeconds (0.5f);
		Application.LoadLevel("Menu");
	}
	public IEnumerator GoMain(){
		yield return new WaitForSeconds (0.5f);
		Application.LoadLevel("Main");
	}
	public IEnumerator GoGarage(){
		yield return new WaitForSeconds (0.5f);
		Application.LoadLevel("Garage");
	}
	public IEnumerator GoHowTo(){
		yield return new WaitForSeconds (0.5f);
		Application.LoadLevel("HowTo");
	}
}
