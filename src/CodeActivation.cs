/*
 * Once the player comes within ZombiActivation units of the enemy (10 by default), the enemy's
 * patrol script is turned off and its AI script turned on. This script never switches them back.
 */
using System;
using UnityEngine;

[Serializable]
public class CodeActivation : MonoBehaviour
{
	public PatrolBehavior patrolScript;

	public StaticEnemyAI AIscript;

	public Transform enemy;

	public Transform player;

	public float ZombiActivation;

	public AudioClip music;

	public int counter;

	public CodeActivation()
	{
		ZombiActivation = 10f;
	}

	public void Start()
	{
		counter = 0;
		PlayerPrefs.SetInt("Music", 0);
		PlayerPrefs.SetInt("Activated", 0);
	}

	public void Update()
	{
		if (Vector3.Distance(player.position, enemy.position) <= ZombiActivation)
		{
			patrolScript.enabled = false;
			AIscript.enabled = true;
		}
	}
}
