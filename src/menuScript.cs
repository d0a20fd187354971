/*
 * Runs the main menu scene through OnGUI, using the flags menuOn, help, displaysettings and escape
 * as a small state machine. The buttons flip these flags to switch between the menu, the
 * full-screen help and settings images, and a quit dialog that Escape opens. The settings toggles
 * store music and sound choices as "True"/"False" strings in PlayerPrefs. The music toggle also
 * stops or plays the attached AudioSource, and Start applies the stored music choice. The play
 * button loads scene index 2 and sets the static level1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class menuScript : MonoBehaviour
{
	/// <summary>
	/// Both textures are drawn stretched over the whole screen when their view is open.
	/// </summary>
	public Texture settings;

	public Texture helpscreen;

	private float SW;

	private float SH;

	public GUISkin myskin;

	private bool escape;

	public GameObject soldier;

	public float Delay;

	private string objectivetext;

	private bool menuOn;

	/// <summary>
	/// Set when play is pressed; nothing in this class sets it back to false.
	/// </summary>
	[NonSerialized]
	public static bool level1;

	public float timing;

	private bool displaysettings;

	private bool help;

	private bool isSoundOff;

	/// <summary>
	/// As in the gameplay overlay, the screen size is captured once, and all Rects are fractions of
	/// it.
	/// </summary>
	public menuScript()
	{
		this.SW = Screen.width;
		this.SH = Screen.height;
		this.objectivetext = "OBJECTIVE: Kill all Enemies";
		this.timing = 1f;
	}

	public virtual void Start()
	{
		// PlayerPrefs.GetString returns an empty string for a missing key, so music plays unless
		// the stored value is exactly "False".
		if (PlayerPrefs.GetString("MusicOn") == "False")
		{
			base.audio.Stop();
		}
		else
		{
			base.audio.Play();
		}
		this.menuOn = true;
	}

	public virtual void Update()
	{
		if (Input.GetKey(KeyCode.Escape))
		{
			this.escape = true;
		}
	}

	public virtual void OnGUI()
	{
		// The help and settings views are drawn before the quit dialog and the menu. The escape
		// branch clears both flags, so they are not drawn again once the dialog opens.
		if (this.help)
		{
			GUI.DrawTexture(new Rect(0f, 0f, this.SW, this.SH), this.helpscreen);
			if (GUI.Button(new Rect(this.SW * 0.763f, this.SH * 0.075f, this.SW * 0.038f, this.SH * 0.033f * 1.7f), string.Empty, this.myskin.customStyles[26]))
			{
				this.help = false;
				this.menuOn = true;
			}
		}
		if (this.displaysettings)
		{
			GUI.DrawTexture(new Rect(0f, 0f, this.SW, this.SH), this.settings);
			if (GUI.Button(new Rect(this.SW * 0.725f, this.SH * 0.102f, this.SW * 0.038f, this.SH * 0.033f * 1.7f), string.Empty, this.myskin.customStyles[26]))
			{
				this.displaysettings = false;
				this.menuOn = true;
			}
			// As in Start, only an exact "False" draws the music-off button. A missing key draws
			// the on style, and pressing it stores "False".
			if (PlayerPrefs.GetString("MusicOn") != "False")
			{
				if (GUI.Button(new Rect(this.SW * 0.39f, this.SH * 0.44f, this.SW * 0.07f, this.SH * 0.04f * 1.7f), string.Empty, this.myskin.customStyles[27]))
				{
					PlayerPrefs.SetString("MusicOn", "False");
					base.audio.Stop();
				}
			}
			else if (GUI.Button(new Rect(this.SW * 0.39f, this.SH * 0.44f, this.SW * 0.07f, this.SH * 0.04f * 1.7f), string.Empty, this.myskin.customStyles[28]))
			{
				PlayerPrefs.SetString("MusicOn", "True");
				base.audio.Play();
			}
			// Sound uses the opposite default from music. Only an exact "True" shows style 29; a
			// missing key shows style 30, and pressing that button stores "True".
			if (PlayerPrefs.GetString("Sound Status") == "True")
			{
				if (GUI.Button(new Rect(this.SW * 0.39f, this.SH * 0.553f, this.SW * 0.08f, this.SH * 0.05f * 1.7f), string.Empty, this.myskin.customStyles[29]))
				{
					PlayerPrefs.SetString("Sound Status", "False");
					this.isSoundOff = false;
				}
			}
			else if (GUI.Button(new Rect(this.SW * 0.39f, this.SH * 0.553f, this.SW * 0.08f, this.SH * 0.05f * 1.7f), string.Empty, this.myskin.customStyles[30]))
			{
				PlayerPrefs.SetString("Sound Status", "True");
				this.isSoundOff = true;
			}
		}
		// The escape flag is latched by Update. The dialog hides the other views: its first button
		// quits the application, and its second clears the flag and returns to the menu.
		if (this.escape)
		{
			this.displaysettings = false;
			this.help = false;
			this.menuOn = false;
			GUI.Box(new Rect(this.SW * 0.2f, this.SH * 0.1f, this.SW * 0.6f, this.SH * 0.45f * 1.7f), string.Empty, this.myskin.customStyles[13]);
			if (GUI.Button(new Rect(this.SW * 0.315f, this.SH * 0.763f, this.SW * 0.085f, this.SH * 0.05f * 1.7f), string.Empty, this.myskin.customStyles[14]))
			{
				Application.Quit();
			}
			if (GUI.Button(new Rect(this.SW * 0.652f, this.SH * 0.76f, this.SW * 0.085f, this.SH * 0.05f * 1.7f), string.Empty, this.myskin.customStyles[15]))
			{
				this.escape = false;
				this.menuOn = true;
			}
		}
		if (this.menuOn)
		{
			GUI.Box(new Rect(this.SW * 0.24f, this.SH * 0.74f, this.SW * 0.35f, this.SH * 0.05f * 1.7f), string.Empty, this.myskin.customStyles[11]);
			GUI.Box(new Rect(this.SW * 0.052f, this.SH * 0.408f, this.SW * 0.35f, this.SH * 0.05f * 1.7f), string.Empty, this.myskin.customStyles[11]);
			GUI.Box(new Rect(this.SW * 0.08f, this.SH * 0.24f, this.SW * 0.58f, this.SH * 0.36f * 1.7f), string.Empty, this.myskin.customStyles[3]);
			// Application.LoadLevel completes after the current frame, so the level1 assignment
			// below still runs.
			if (GUI.Button(new Rect(this.SW * 0.505f, this.SH * 0.37f, this.SW * 0.094f, this.SH * 0.08f * 1.7f), string.Empty, this.myskin.customStyles[7]))
			{
				this.StartCoroutine(this.Load());
				Application.LoadLevel(2);
				menuScript.level1 = true;
			}
			// These two buttons open external pages in the browser and do not change any menu
			// state.
			if (GUI.Button(new Rect(this.SW * 0.167f, this.SH * 0.735f, this.SW * 0.056f, this.SH * 0.045f * 1.7f), string.Empty, this.myskin.customStyles[6]))
			{
				Application.OpenURL("https://play.google.com/store/search?q=examplegamestudio");
			}
			if (GUI.Button(new Rect(this.SW * 0.204f, this.SH * 0.417f, this.SW * 0.0615f, this.SH * 0.05f * 1.7f), string.Empty, this.myskin.customStyles[8]))
			{
				this.menuOn = false;
				this.displaysettings = true;
			}
			if (GUI.Button(new Rect(this.SW * 0.37f, this.SH * 0.71f, this.SW * 0.075f, this.SH * 0.07f * 1.7f), string.Empty, this.myskin.customStyles[9]))
			{
				Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=https://play.google.com/store/apps/details?id=com.example.shootergame");
			}
			GUI.Box(new Rect(this.SW * 0.04f, this.SH * 0.38f, this.SW * 0.077f, this.SH * 0.08f * 1.7f), string.Empty, this.myskin.customStyles[12]);
			if (GUI.Button(new Rect(this.SW * 0.053f, this.SH * 0.402f, this.SW * 0.05f, this.SH * 0.05f * 1.7f), string.Empty, this.myskin.customStyles[5]))
			{
				this.menuOn = false;
				this.help = true;
			}
			GUI.Box(new Rect(this.SW * 0.13f, this.SH * 0.533f, this.SW * 0.35f, this.SH * 0.08f * 1.7f), string.Empty, this.myskin.customStyles[10]);
			// The label font scales with screen width using integer division; at 1280 px wide it
			// is 1280 / 50 = 25.
			this.myskin.customStyles[24].fontSize = Screen.width / 50;
			GUI.Label(new Rect(this.SW * 0.14f, this.SH * 0.573f, this.SW * 0.3f, this.SH * 0.3f * 1.45f), this.objectivetext, this.myskin.customStyles[24]);
			GUI.Box(new Rect(this.SW * 0.457f, this.SH * 0.269f, this.SW * 0.184f, this.SH * 0.2f * 1.7f), string.Empty, this.myskin.customStyles[4]);
		}
	}

	/// <summary>
	/// Same as the gameplay overlay's Load: it starts the activity indicator just before the scene
	/// loads and yields once.
	/// </summary>
	public virtual IEnumerator Load()
	{
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
		Handheld.StartActivityIndicator();
		yield return new WaitForSeconds(0f);
	}

	public virtual void Main()
	{
	}
}
