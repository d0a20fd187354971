using System;
using UnityEngine;

/// <summary>
/// The enemy's attack, enabled by CodeActivation: it fires its bullet from its own position every
/// fireRate seconds of game time, starting at once.
/// </summary>
[Serializable]
public class StaticEnemyAI : MonoBehaviour
{
	public GameObject bullet;

	public float fireRate;

	private float timer;

	public StaticEnemyAI()
	{
		fireRate = 2f;
	}

	public void Update()
	{
		timer -= Time.deltaTime;
		if (timer <= 0f)
		{
			Instantiate(bullet, transform.position, Quaternion.identity);
			timer = fireRate;
		}
	}
}
