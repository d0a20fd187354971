using System;
using UnityEngine;
/// <summary>
/// In-level HUD buttons: Fire kills an enemy and counts it, Pause raises the flag that gameplayGUI
/// reads. Its statics hold the player's state for the other scripts.
/// </summary>
[Serializable]
public class FireButton : MonoBehaviour
{
	private float SW;

	private float SH;

	public GUISkin myskin;

	[NonSerialized]
	public static int MAX_HEALTH;

	[NonSerialized]
	public static int counter_h;

	[NonSerialized]
	public static bool in_health;

	[NonSerialized]
	public static bool show_resume;

	[NonSerialized]
	public static int score;

	[NonSerialized]
	public static int enemiesLeft;

	[NonSerialized]
	public static bool Pause;

	public FireButton()
	{
		this.SW = Screen.width;
		this.SH = Screen.height;
	}

	/// <summary>
	/// The statics outlive a scene load, so each level starts them afresh.
	/// </summary>
	public virtual void Start()
	{
		FireButton.MAX_HEALTH = 500;
		FireButton.score = 0;
		FireButton.enemiesLeft = 20;
		FireButton.counter_h = 0;
		FireButton.in_health = false;
		FireButton.show_resume = false;
		FireButton.Pause = false;
	}

	public virtual void OnGUI()
	{
		if (gameplayGUI.gameplaygui)
		{
			if (GUI.Button(new Rect(this.SW * 0.85f, this.SH * 0.6f, this.SW * 0.1f, this.SH * 0.1f * 1.7f), string.Empty, this.myskin.customStyles[0]))
			{
				UnityEngine.Object.Destroy(GameObject.FindWithTag("Enemy"));
				FireButton.score++;
				FireButton.enemiesLeft--;
			}
			if (GUI.Button(new Rect(this.SW * 0.92f, this.SH * 0.03f, this.SW * 0.05f, this.SH * 0.05f * 1.7f), string.Empty, this.myskin.customStyles[1]))
			{
				FireButton.Pause = true;
			}
		}
	}
}
