/*
 * Draws the in-game overlay panels (pause, game over, level complete and game complete) over the
 * play scene with Unity's immediate-mode GUI. Update latches an Escape press into a flag. OnGUI
 * reads that flag and the static score, enemiesLeft, MAX_HEALTH and Pause members of FireButton to
 * decide which panels to draw. Each panel sets timeScale to 0, hides both joystick objects and
 * clears the static gameplaygui flag, and the resume buttons undo all of that. Completion panels
 * appear only once GameComplete or LevelComplete has run through a 2-second Invoke.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class gameplayGUI : MonoBehaviour
{
	/// <summary>
	/// SW and SH hold the screen size, and every Rect below is a fraction of them; at 1280x720, SW
	/// * 0.2f places a panel's left edge at 256 px.
	/// </summary>
	private float SW;

	private float SH;

	public GUISkin myskin;

	public GameObject singlejoystick;

	public GameObject staticjoypad;

	private bool allowescape;

	private bool escape;

	private bool level2;

	private bool gamecomplete;

	private bool levelcomplete;

	private int adcount;

	private int pauseadcount;

	private int gameoveradcount;

	private int nextleveladcount;

	private int gamecompleteadcount;

	/// <summary>
	/// Static, so other scripts can see it: true while the play controls are active, false while
	/// any panel covers the screen.
	/// </summary>
	[NonSerialized]
	public static bool gameplaygui = true;

	private bool pause_bool;

	private bool gameover_bool;

	/// <summary>
	/// The screen size is read once at construction, so later resolution changes do not move the
	/// panels. pause_bool and gameover_bool start true so the first showing of each panel writes
	/// its PlayerPrefs key.
	/// </summary>
	public gameplayGUI()
	{
		this.SW = Screen.width;
		this.SH = Screen.height;
		this.allowescape = true;
		this.pause_bool = true;
		this.gameover_bool = true;
	}

	public virtual void Start()
	{
		// Scene index 2 is the only one that logs an analytics screen here; the completion panels
		// in OnGUI check the same index.
		if (Application.loadedLevel == 2)
		{
			if (GoogleAnalyticsV3.instance)
			{
				GoogleAnalyticsV3.instance.LogScreen("Level1");
			}
		}
		// The counters start at 1 so the "== 1" checks in OnGUI pass only on the first frame a
		// completion panel is drawn.
		this.adcount = 1;
		this.pauseadcount = 1;
		this.gameoveradcount = 1;
		this.nextleveladcount = 1;
		this.gamecompleteadcount = 1;
		PlayerPrefs.SetInt("Pause", 0);
		PlayerPrefs.SetInt("GameOver", 0);
		PlayerPrefs.SetInt("LevelClear", 0);
		this.levelcomplete = false;
		this.gamecomplete = false;
		// A panel may have left timeScale at 0 before the scene reloaded, so it is restored here.
		Time.timeScale = 1f;
		PlayerPrefs.SetInt("GamePlayGuiFlag", 1);
		this.escape = false;
		gameplayGUI.gameplaygui = true;
		this.staticjoypad.SetActive(true);
		this.singlejoystick.SetActive(true);
	}

	public virtual void Update()
	{
		// GetKey is true on every frame the key is held, but the flag only latches. It stays set
		// until the pause panel's resume button clears it. Once a game-over or completion panel
		// sets allowescape to false, Escape cannot open the pause panel.
		if (Input.GetKey(KeyCode.Escape) && this.allowescape)
		{
			this.escape = true;
		}
	}

	public virtual void OnGUI()
	{
		if (Application.loadedLevel == 2)
		{
			// While the score is exactly 20, Invoke is called again on every OnGUI call, and the
			// panel draws once the first delayed GameComplete call has set gamecomplete.
			if (FireButton.score == 20)
			{
				this.Invoke("GameComplete", 2f);
				if (this.gamecomplete)
				{
					this.allowescape = false;
					Time.timeScale = 0f;
					this.singlejoystick.SetActive(false);
					this.staticjoypad.SetActive(false);
					gameplayGUI.gameplaygui = false;
					PlayerPrefs.SetInt("GamePlayGuiFlag", 0);
					// The height SH * 0.45f * 1.7f is 0.765 of the screen, so with a top at 0.1
					// the box reaches 0.865 of the screen height.
					GUI.Box(new Rect(this.SW * 0.2f, this.SH * 0.1f, this.SW * 0.6f, this.SH * 0.45f * 1.7f), string.Empty, this.myskin.customStyles[21]);
					if (GUI.Button(new Rect(this.SW * 0.46f, this.SH * 0.784f, this.SW * 0.11f, this.SH * 0.04f * 1.7f), string.Empty, this.myskin.customStyles[18]))
					{
						this.StartCoroutine(this.Load());
						Application.LoadLevel(1);
					}
					if (GUI.Button(new Rect(this.SW * 0.602f, this.SH * 0.784f, this.SW * 0.12f, this.SH * 0.04f * 1.7f), string.Empty, this.myskin.customStyles[19]))
					{
						this.StartCoroutine(this.Load());
						Application.LoadLevel(Application.loadedLevel);
					}
					// gamecompleteadcount is incremented on every call, so LevelClear is written
					// only on the first drawn frame.
					if (this.gamecompleteadcount == 1)
					{
						PlayerPrefs.SetInt("LevelClear", 1);
					}
					this.gamecompleteadcount++;
				}
			}
		}
		if (Application.loadedLevel == 2)
		{
			if (FireButton.enemiesLeft == 0)
			{
				// The same delayed-flag pattern as the score check, triggered when no enemies
				// remain.
				this.Invoke("LevelComplete", 2f);
				if (this.levelcomplete)
				{
					this.allowescape = false;
					Time.timeScale = 0f;
					this.singlejoystick.SetActive(false);
					this.staticjoypad.SetActive(false);
					gameplayGUI.gameplaygui = false;
					PlayerPrefs.SetInt("GamePlayGuiFlag", 0);
					GUI.Box(new Rect(this.SW * 0.2f, this.SH * 0.1f, this.SW * 0.6f, this.SH * 0.45f * 1.7f), string.Empty, this.myskin.customStyles[20]);
					if (GUI.Button(new Rect(this.SW * 0.316f, this.SH * 0.784f, this.SW * 0.12f, this.SH * 0.04f * 1.7f), string.Empty, this.myskin.customStyles[17]))
					{
						// The panel's flag and its pending invokes are cleared, or it would be drawn
						// again next call.
						this.levelcomplete = false;
						this.CancelInvoke("LevelComplete");
						this.escape = false;
						gameplayGUI.gameplaygui = true;
						this.staticjoypad.SetActive(true);
						this.singlejoystick.SetActive(true);
						// Writes 2 rather than the 1 that the pause resume writes, so the two ways
						// of returning to play can be told apart.
						PlayerPrefs.SetInt("GamePlayGuiFlag", 2);
						Time.timeScale = 1f;
					}
					// These three buttons load scenes 2, 3 and 4 by build index.
					if (GUI.Button(new Rect(this.SW * 0.46f, this.SH * 0.784f, this.SW * 0.11f, this.SH * 0.04f * 1.7f), string.Empty, this.myskin.customStyles[18]))
					{
						this.StartCoroutine(this.Load());
						Application.LoadLevel(2);
					}
					if (GUI.Button(new Rect(this.SW * 0.602f, this.SH * 0.784f, this.SW * 0.12f, this.SH * 0.04f * 1.7f), string.Empty, this.myskin.customStyles[19]))
					{
						this.StartCoroutine(this.Load());
						Application.LoadLevel(3);
					}
					if (GUI.Button(new Rect(this.SW * 0.405f, this.SH * 0.875f, this.SW * 0.26f, this.SH * 0.063f * 1.7f), string.Empty, this.myskin.customStyles[22]))
					{
						this.StartCoroutine(this.Load());
						Application.LoadLevel(4);
					}
					if (this.nextleveladcount == 1)
					{
						PlayerPrefs.SetInt("LevelClear", 1);
					}
					this.nextleveladcount += 1;
				}
			}
		}
		// The game-over panel has no resume button. It offers only the menu (scene 1), plus a
		// retry button that appears only when the "Level" preference is the string "1".
		if (FireButton.MAX_HEALTH <= 0)
		{
			this.allowescape = false;
			Time.timeScale = 0f;
			this.singlejoystick.SetActive(false);
			this.staticjoypad.SetActive(false);
			gameplayGUI.gameplaygui = false;
			PlayerPrefs.SetInt("GamePlayGuiFlag", 0);
			GUI.Box(new Rect(this.SW * 0.32f, this.SH * 0.1f, this.SW * 0.35f, this.SH * 0.45f * 1.5f), string.Empty, this.myskin.customStyles[23]);
			// gameover_bool is never set back to true in this class, so GameOver is written once
			// per instance.
			if (this.gameover_bool)
			{
				PlayerPrefs.SetInt("GameOver", 1);
				Debug.Log("gameover ad");
				this.gameover_bool = false;
			}
			if (GUI.Button(new Rect(this.SW * 0.35f, this.SH * 0.29f, this.SW * 0.25f, this.SH * 0.15f), string.Empty, this.myskin.customStyles[18]))
			{
				this.StartCoroutine(this.Load());
				Application.LoadLevel(1);
			}
			if (PlayerPrefs.GetString("Level") == "1")
			{
				if (GUI.Button(new Rect(this.SW * 0.35f, this.SH * 0.46f, this.SW * 0.25f, this.SH * 0.15f), string.Empty, this.myskin.customStyles[19]))
				{
					this.StartCoroutine(this.Load());
					Application.LoadLevel(Application.loadedLevel);
				}
			}
		}
		// Drawn last, so in immediate-mode GUI it appears above any earlier panel on the same
		// frame. Unlike the other panels, it leaves allowescape as it is.
		if (this.escape || FireButton.Pause)
		{
			Time.timeScale = 0f;
			this.singlejoystick.SetActive(false);
			this.staticjoypad.SetActive(false);
			gameplayGUI.gameplaygui = false;
			PlayerPrefs.SetInt("GamePlayGuiFlag", 0);
			GUI.Box(new Rect(this.SW * 0.32f, this.SH * 0.1f, this.SW * 0.35f, this.SH * 0.45f * 1.5f), string.Empty, this.myskin.customStyles[16]);
			if (this.pause_bool)
			{
				PlayerPrefs.SetInt("Pause", 1);
				Debug.Log("pause ad");
				this.pause_bool = false;
			}
			if (GUI.Button(new Rect(this.SW * 0.35f, this.SH * 0.22f, this.SW * 0.25f, this.SH * 0.15f), string.Empty, this.myskin.customStyles[17]))
			{
				// Both the Escape flag and FireButton.Pause can keep this panel open, so resume
				// clears both. pause_bool is reset so the next pause writes Pause again.
				FireButton.Pause = false;
				this.pause_bool = true;
				this.escape = false;
				gameplayGUI.gameplaygui = true;
				this.staticjoypad.SetActive(true);
				this.singlejoystick.SetActive(true);
				PlayerPrefs.SetInt("GamePlayGuiFlag", 1);
				Time.timeScale = 1f;
			}
			if (GUI.Button(new Rect(this.SW * 0.35f, this.SH * 0.38f, this.SW * 0.25f, this.SH * 0.15f), string.Empty, this.myskin.customStyles[18]))
			{
				this.StartCoroutine(this.Load());
				Application.LoadLevel(1);
			}
			if (GUI.Button(new Rect(this.SW * 0.35f, this.SH * 0.54f, this.SW * 0.25f, this.SH * 0.15f), string.Empty, this.myskin.customStyles[19]))
			{
				this.StartCoroutine(this.Load());
				Application.LoadLevel(Application.loadedLevel);
			}
		}
	}

	/// <summary>
	/// GameComplete and LevelComplete are called by name through Invoke, so renaming either one
	/// breaks the delayed panels.
	/// </summary>
	public virtual void GameComplete()
	{
		this.gamecomplete = true;
	}

	public virtual void LevelComplete()
	{
		this.levelcomplete = true;
	}

	/// <summary>
	/// Starts the small handheld activity indicator. It is run just before each LoadLevel call so
	/// the indicator shows while the scene changes, and it yields only once.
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
