/*
 * Spawns a single pickup above this car, but only in game type 2, the value read from PlayerPrefs
 * at Start. One second after play starts it picks a missile or HP pickup at random and places it
 * at height 47 over the car's x and z. It then sets plusON so nothing else spawns.
 */
using UnityEngine;

[System.Serializable]
public class BrokenCar : MonoBehaviour {

	public GameObject missile_plusObj;
	public GameObject hp_plusObj;
	
	int GameType;
	float timer=0;
	
	int plusON;

	// Use this for initialization
	public virtual void Start () {
		GameType=PlayerPrefs.GetInt("MonsterCar_GameType");
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
		if(GameType==2){
			timer+=Time.deltaTime;
			if(timer>1){
				if(plusON==0){
					// The integer overload of Random.Range excludes its upper bound, so this is 0
					// or 1, which gives each pickup an even chance.
					int randomize=Random.Range(0,2);
					if(randomize==0){
						Instantiate(missile_plusObj,new Vector3(transform.position.x,47,transform.position.z),Quaternion.identity);
					}else{
						Instantiate(hp_plusObj,new Vector3(transform.position.x,47,transform.position.z),Quaternion.identity);
					}
					
					timer=0;
					plusON=1;
				}
			}
		}
	}
}
