/*
 * Shows full-screen instruction images side by side, one per screen width, with a blinking page
 * counter and a BACK button. Update turns a horizontal touch swipe on Android, or the arrow keys
 * elsewhere, into the page index pos and eases the scroll offset xp toward sw*pos; OnGUI draws
 * each page shifted by xp. Screen size is read once in Start.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class HowToController : MonoBehaviour
{
    public GUIStyle labelStyle1;

    public GUIStyle labelStyle2;

    public Texture2D[] howToTex;

    public GameObject pushSound;

    private int pos;

    private float xp;

    private Vector2 touchStart;

    private Vector2 touchEnd;

    private float timer;

    private int sw;

    private int sh;

    public virtual void Start()
    {
        sw = Screen.width;
        sh = Screen.height;
        // Font sizes scale with screen height from a 480-pixel reference, e.g. sh = 960 gives 52
        // and 72.
        labelStyle1.fontSize = 26 * sh / 480;
        labelStyle2.fontSize = 36 * sh / 480;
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
                    // A release more than 100 pixels left of the press advances a page; the guards
                    // keep pos within 0..howToTex.Length-1.
                    if (this.touchStart.x > this.touchEnd.x + 100 && this.pos < this.howToTex.Length - 1) {
                        this.pos++;
                    }
                    if (this.touchEnd.x > this.touchStart.x + 100 && this.pos > 0) {
                        this.pos--;
                    }
                }
            }
        }
        else {
            if (Input.GetKeyDown("right") && this.pos < this.howToTex.Length - 1) {
                this.pos++;
            }
            if (Input.GetKeyDown("left") && this.pos > 0) {
                this.pos--;
            }
        }
        // Moves xp 1500 pixels per second toward sw*pos and snaps once within 30 pixels, so it
        // settles exactly on the page.
        if (this.xp < this.sw * this.pos - 30) {
            this.xp += 1500 * Time.deltaTime;
        }
        else if (this.xp > this.sw * this.pos + 30) {
            this.xp -= 1500 * Time.deltaTime;
        }
        else {
            this.xp = this.sw * this.pos;
        }
        // timer wraps every second; OnGUI shows the counter only for the first 0.7 s of each
        // cycle, which makes it blink.
        this.timer += Time.deltaTime;
        if (this.timer > 1) {
            this.timer = 0;
        }
    }

    public virtual void OnGUI()
    {
        for (int i = 0; i < this.howToTex.Length; i++)
        {
            GUI.DrawTexture(new Rect(0 + i * this.sw - this.xp, 0, this.sw, this.sh), this.howToTex[i]);
        }
        if (this.timer < 0.7f) {
            GUI.Label(new Rect(this.sw * 0.9f / 10, this.sh * 15 / 16, 0, 0), this.pos + 1 + " / 6", this.labelStyle2);
        }
        if (GUI.Button(new Rect(this.sw * 1 / 10, this.sh * 7 / 8, this.sw / 6, this.sh / 8), "BACK", this.labelStyle1)) {
            UnityEngine.Object.Instantiate(this.pushSound, new Vector3(0, 0, 0), Quaternion.identity);
            StartCoroutine(GoFirst());
        }
    }

    public virtual IEnumerator GoFirst()
    {
        yield return new WaitForSeconds(0.5f);
        Application.LoadLevel("First");
    }
}
