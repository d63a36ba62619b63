/*
 * Builds a random square map once at start. It reads the grid size from PlayerPrefs and fills an
 * Xs-by-Xs grid of 200-unit tiles centred on the origin. It surrounds the grid with a border of
 * rock pieces on all four sides, then picks random textures for the shared tile and rock
 * materials.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class MapController : MonoBehaviour
{
	public GameObject[] Maps;
	
	public GameObject MapRock;
	
	public int Xs;
	
	public int Zs;
	
	public int a2;
	
	public Material mapMaterial;
	
	public Texture[] mapTextureXs;
	
	public Material rockMaterial;
	
	public Texture[] rockTextureXs;

	// Initializes fields.
	public MapController() {
		Xs = 10;
		Zs = 10;
	}
	public virtual void Start()
	{
		// GetInt returns 0 for a missing key, which gives no tiles and no rocks, and the
		// constructor's 10 is overwritten either way.
		Xs = PlayerPrefs.GetInt("MonsterCar_R_MapController_Xs");
		Zs = Xs;
		// This is picked once, so every special tile in this map uses the same prefab, drawn from
		// index 4 upward.
		a2 = UnityEngine.Random.Range(4, Maps.Length);
		for (int row = 0; row < Zs; row++)
		{
			for (int column = 0; column < Xs; column++)
			{
				// A pick of 0 to 3 (4 in 5 chance) takes one of Maps[0..3], and a pick of 4 (1 in
				// 5) takes the special tile a2.
				int pick = UnityEngine.Random.Range(0, 5);
				int mapIndex = 0;
				if (pick < 4)
				{
					mapIndex = UnityEngine.Random.Range(0, 4);
				}
				if (pick == 4)
				{
					mapIndex = a2;
				}
				Quaternion q = default(Quaternion);
				int turn = UnityEngine.Random.Range(0, 2);
				if (turn == 0)
				{
					q.eulerAngles = new Vector3(0, 0, 0);
				}
				if (turn == 1)
				{
					q.eulerAngles = new Vector3(0, 90, 0);
				}
				// With Xs = 10, -200*10/2+100 = -900, so tile centres run from -900 to 900 in
				// steps of 200.
				UnityEngine.Object.Instantiate(Maps[mapIndex], new Vector3(-200 * Xs / 2 + 100 + column * 200, 0, -200 * Zs / 2 + 100 + row * 200), q);
			}
		}
		for (int column = 0; column < Xs; column++)
		{
			// Rock rows sit at z = ±200*(Zs+1)/2, for example ±1100 for Zs = 10, one 200-unit step
			// past the outermost tile centres.
			UnityEngine.Object.Instantiate(MapRock, new Vector3(-200 * Xs / 2 + 100 + column * 200, 0, -200 * (Zs + 1) / 2), transform.rotation);
			UnityEngine.Object.Instantiate(MapRock, new Vector3(-200 * Xs / 2 + 100 + column * 200, 0, 200 * (Zs + 1) / 2), transform.rotation);
		}
		for (int row = 0; row < Zs; row++)
		{
			UnityEngine.Object.Instantiate(MapRock, new Vector3(-200 * (Xs + 1) / 2, 0, -200 * Zs / 2 + 100 + row * 200), transform.rotation);
			UnityEngine.Object.Instantiate(MapRock, new Vector3(200 * (Xs + 1) / 2, 0, -200 * Zs / 2 + 100 + row * 200), transform.rotation);
		}
		// Materials are shared assets, so the chosen texture shows on every renderer that uses
		// them.
		mapMaterial.mainTexture = mapTextureXs[UnityEngine.Random.Range(0, mapTextureXs.Length)];
		rockMaterial.mainTexture = rockTextureXs[UnityEngine.Random.Range(0, rockTextureXs.Length)];
	}

	public virtual void Update()
	{
	}
}
