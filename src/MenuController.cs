/*
 * Stage-select screen: a horizontal strip of Battle buttons that scrolls by swipe or arrow keys,
 * where an unlocked stage writes its difficulty settings into PlayerPrefs and loads the Main
 * scene. The constructor fills parallel lookup tables indexed by stage, Start restores the saved
 * scroll index and the highest unlocked stage, Update moves pos and eases xp toward it, and OnGUI
 * draws and culls the buttons from xp. pos is saved to PlayerPrefs every frame, so the menu
 * reopens at the same stage.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class MenuController : MonoBehaviour
{
    private float xp;

    private int pos;

    private int posMax;

    private Vector2 touchStart;

    private Vector2 touchEnd;

    private int StageWin;

    private int sw;

    private int sh;

    public GUIStyle labelStyle1;

    public GUIStyle labelStyle1_2;

    public GUIStyle labelStyle2;

    public GUIStyle labelStyle3;

    /// <summary>
    /// Vertical wobble per stage; OnGUI halves it with integer division, so -2 becomes -1, -1 and 1
    /// become 0, and 2 becomes 1, putting button tops at 3/10, 4/10 or 5/10 of the screen height.
    /// </summary>
    private int[] heightOffsets;

    public Texture2D backTex;

    public GameObject pushSound;

    /// <summary>
    /// Per-stage settings tables, read at the clicked button's index and written to PlayerPrefs for
    /// the next scene.
    /// </summary>
    private float[] R_topSpeedXs;

    private float[] R_maxTorqueXs;

    private int[] R_rivalCarNumXs;

    private int[] R_rivalCarNumMaxXs;

    private int[] MapController_XsXs;

    public MenuController()
    {
        this.posMax = 70;
        this.heightOffsets = new int[]{0, -1, -2, 0, 1, 1, 2, 0, -2, -1, 0, -1, -2, 0, 1, 1, 2, 0, -2, -1, 0, -1, -2, 0, 1, 1, 2, 0, -2, -1, 0, -1, -2, 0, 1, 1, 2, 0, -2, -1, 0, -1, -2, 0, 1, 1, 2, 0, -2, -1, 0, -1, -2, 0, 1, 1, 2, 0, -2, -1, 0, -1, -2, 0, 1, 1, 2, 0, -2, -1};
        this.R_topSpeedXs = new float[]{140f, 140f, 140f, 140f, 140f, 145f, 145f, 145f, 145f, 145f, 150f, 150f, 150f, 150f, 150f, 155f, 155f, 155f, 155f, 155f, 160f, 160f, 160f, 160f, 160f, 165f, 165f, 165f, 165f, 165f, 170f, 170f, 170f, 170f, 170f, 175f, 175f, 175f, 175f, 175f, 180f, 180f, 180f, 180f, 180f, 185f, 185f, 185f, 185f, 185f, 190f, 190f, 190f, 190f, 190f, 195f, 195f, 195f, 195f, 195f, 200f, 200f, 200f, 200f, 200f, 200f, 200f, 200f, 200f, 200f};
        this.R_maxTorqueXs = new float[]{30f, 30f, 30f, 30f, 30f, 31f, 31f, 31f, 31f, 31f, 32f, 32f, 32f, 32f, 32f, 33f, 33f, 33f, 33f, 33f, 34f, 34f, 34f, 34f, 34f, 35f, 35f, 35f, 35f, 35f, 36f, 36f, 36f, 36f, 36f, 37f, 37f, 37f, 37f, 37f, 38f, 38f, 38f, 38f, 38f, 39f, 39f, 39f, 39f, 39f, 40f, 40f, 40f, 40f, 40f, 41f, 41f, 41f, 41f, 41f, 42f, 42f, 42f, 42f, 42f, 43f, 43f, 43f, 43f, 43f};
        this.R_rivalCarNumXs = new int[]{1, 2, 2, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 6, 6, 6, 6, 6, 6, 6, 6, 6, 6};
        this.R_rivalCarNumMaxXs = new int[]{1, 2, 3, 3, 3, 3, 3, 4, 4, 4, 5, 5, 5, 5, 5, 6, 6, 6, 6, 6, 6, 6, 6, 6, 6, 7, 7, 7, 7, 7, 7, 7, 7, 7, 7, 8, 8, 8, 8, 8, 9, 9, 9, 9, 9, 10, 10, 10, 10, 10, 11, 11, 11, 11, 11, 12, 12, 12, 12, 12, 13, 13, 13, 13, 13, 14, 14, 14, 14, 14};
        this.MapController_XsXs = new int[]{4, 6, 6, 6, 6, 6, 6, 6, 6, 6, 8, 8, 8, 8, 8, 8, 8, 8, 8, 8, 8, 8, 8, 8, 8, 8, 8, 8, 8, 8, 8, 8, 8, 8, 8, 8, 8, 8, 8, 8, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10};
    }

    public virtual void Start()
    {
        sw = Screen.width;
        sh = Screen.height;
        this.labelStyle1.fontSize = 38 * sh / 480;
        this.labelStyle1_2.fontSize = 38 * sh / 480;
        this.labelStyle2.fontSize = 28 * sh / 480;
        this.labelStyle3.fontSize = 38 * sh / 480;
        // Keys absent from PlayerPrefs read as 0, so a first run starts at Battle 01 with only
        // that stage unlocked.
        this.pos = PlayerPrefs.GetInt("MonsterCar_Menu_pos");
        this.StageWin = PlayerPrefs.GetInt("MonsterCar_StageWin");
        // xp is set straight to the target, so the strip appears already in place instead of
        // scrolling in. sw/4 is integer division here as in Update and OnGUI, so all three agree
        // on positions.
        this.xp = this.sw / 4 * this.pos;
    }

    public virtual void Update()
    {
        if (SystemInfo.operatingSystem.Contains("Android")) {
            if (Input.touchCount > 0) {
                if (Input.GetTouch(0).phase == TouchPhase.Began) {
                    this.touchStart = Input.GetTouch(0).position;
                }
                if (Input.GetTouch(0).phase == TouchPhase.Ended) {
                    this.touchEnd = Input.GetTouch(0).position;
                    // Longer swipes jump further: over 600 pixels moves 10, over 300 moves 3, over
                    // 100 moves 1. If the larger jump would pass the end, the next smaller one is
                    // tried, e.g. pos 65 with a 700-pixel left swipe fails the 10-step check (65 <
                    // 60 is false) and moves 3 to 68.
                    if (this.touchStart.x > this.touchEnd.x + 600 && this.pos < this.posMax - 10) {
                        this.pos += 10;
                    }
                    else if (this.touchStart.x > this.touchEnd.x + 300 && this.pos < this.posMax - 3) {
                        this.pos += 3;
                    }
                    else if (this.touchStart.x > this.touchEnd.x + 100 && this.pos < this.posMax - 1) {
                        this.pos++;
                    }
                    // Mirror of the forward case; the guards pos > 9 and pos > 2 keep the result
                    // at 0 or above.
                    if (this.touchEnd.x > this.touchStart.x + 600 && this.pos > 9) {
                        this.pos -= 10;
                    }
                    else if (this.touchEnd.x > this.touchStart.x + 300 && this.pos > 2) {
                        this.pos -= 3;
                    }
                    else if (this.touchEnd.x > this.touchStart.x + 100 && this.pos > 0) {
                        this.pos--;
                    }
                }
            }
        }
        else {
            if (Input.GetKeyDown("right") && this.pos < this.posMax - 1) {
                this.pos++;
            }
            if (Input.GetKeyDown("left") && this.pos > 0) {
                this.pos--;
            }
        }
        // xp moves 1000 pixels per second toward sw/4*pos with no snap, so it can pass the target
        // by up to one frame's step and is pulled back on the next frame.
        if (this.xp < this.sw / 4 * this.pos) {
            this.xp += 1000 * Time.deltaTime;
        }
        if (this.xp > this.sw / 4 * this.pos) {
            this.xp -= 1000 * Time.deltaTime;
        }
        PlayerPrefs.SetInt("MonsterCar_Menu_pos", this.pos);
    }

    public virtual void OnGUI()
    {
        GUI.DrawTexture(new Rect(0, 0, this.sw, this.sh), this.backTex);
        GUI.Label(new Rect(this.sw * 2 / 4, this.sh * 14.5f / 16, 0, 0), "== STAGE MODE ==", this.labelStyle3);
        for (int i = 0; i < this.posMax; i++)
        {
            // Button x is sw*4/10 + i*sw/4 - xp; only buttons whose left edge lies between
            // -sw*2/10 and sw are drawn. With sw = 800 and xp = 0, stages 0, 1 and 2 sit at 320,
            // 520 and 720, and stage 3 at 920 is skipped.
            if (-this.sw * 2 / 10 < this.sw * 4 / 10 + this.sw * i / 4 - this.xp && this.sw * 4 / 10 + this.sw * i / 4 - this.xp < this.sw) {
                // Stages up to and including StageWin are clickable; later ones are drawn with
                // labelStyle1_2.
                if (i <= this.StageWin) {
                    if (GUI.Button(new Rect(this.sw * 4 / 10 + this.sw * i / 4 - this.xp, this.sh * (4 + this.heightOffsets[i] / 2) / 10, this.sw * 2 / 10, this.sh * 2 / 10), "Battle " + string.Format("{0:D2}", i + 1), this.labelStyle1)) {
                        // The stage number is stored 1-based while the tables are read at the
                        // 0-based index i; GameType 1 is written alongside.
                        PlayerPrefs.SetInt("MonsterCar_StageNum", i + 1);
                        PlayerPrefs.SetFloat("MonsterCar_R_topSpeed", this.R_topSpeedXs[i]);
                        PlayerPrefs.SetFloat("MonsterCar_R_maxTorque", this.R_maxTorqueXs[i]);
                        PlayerPrefs.SetInt("MonsterCar_R_rivalCarNum", this.R_rivalCarNumXs[i]);
                        PlayerPrefs.SetInt("MonsterCar_R_rivalCarNumMax", this.R_rivalCarNumMaxXs[i]);
                        PlayerPrefs.SetInt("MonsterCar_R_MapController_Xs", this.MapController_XsXs[i]);
                        PlayerPrefs.SetInt("MonsterCar_GameType", 1);
                        StartCoroutine(GoMain());
                        UnityEngine.Object.Instantiate(this.pushSound, new Vector3(0, 0, 0), Quaternion.identity);
                    }
                }
                else if (GUI.Button(new Rect(this.sw * 4 / 10 + this.sw * i / 4 - this.xp, this.sh * (4 + this.heightOffsets[i] / 2) / 10, this.sw * 2 / 10, 
                    this.sh * 3 / 10), "Battle " + string.Format("{0:D2}", i + 1), this.labelStyle1_2)) {
                }
            }
        }
        if (GUI.Button(new Rect(this.sw * 1 / 10, this.sh * 6.5f / 8, this.sw / 6, this.sh / 8), "BACK", this.labelStyle2)) {
            UnityEngine.Object.Instantiate(this.pushSound, new Vector3(0, 0, 0), Quaternion.identity);
            StartCoroutine(GoFirst());
        }
    }

    public virtual IEnumerator GoMain()
    {
        yield return new WaitForSeconds(0.5f);
        Application.LoadLevel("Main");
    }

    public virtual IEnumerator GoFirst()
    {
        yield return new WaitForSeconds(0.5f);
        Application.LoadLevel("First");
    }
}
