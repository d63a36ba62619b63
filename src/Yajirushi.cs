using UnityEngine;
using System;

[Serializable]
public class Yajirushi : MonoBehaviour
{

	//矢印の表示対象物
	public GameObject RivalCarObj;
	GameObject CarObj;


	// Use this for initialization
	public void Start ()
	{
		CarObj = GameObject.FindGameObjectWithTag("Car");

	}
	
	// Update is called once per frame
	public void Update ()
	{

		if(CarObj != null){
			transform.position = CarObj.transform.position;
		}

		// Aims the arrow's forward axis at the rival after moving onto the player.
		transform.LookAt(RivalCarObj.transform);

	}
}
