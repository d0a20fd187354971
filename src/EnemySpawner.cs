/*
 * Keeps one live copy of each of two enemy prefabs. Start places them at the scene objects
 * rw_ins_point and center_ins_point, and Update replaces either one at its point once it has been
 * destroyed.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemySpawner : MonoBehaviour
{
	public GameObject enemy1;

	public GameObject enemy2;

	private GameObject enemyIns1;

	private GameObject enemyIns2;

	public bool startInsTopEnemy;

	public void Start()
	{
		enemyIns1 = (GameObject)Instantiate(enemy1, GameObject.Find("rw_ins_point").transform.position, Quaternion.identity);
		enemyIns2 = (GameObject)Instantiate(enemy2, GameObject.Find("center_ins_point").transform.position, Quaternion.identity);
	}

	public void Update()
	{
		UnityEngine.Random.Range(0, 5);
		// A destroyed GameObject compares equal to null in Unity, so this detects a killed enemy.
		if (enemyIns1 == null)
		{
			enemyIns1 = (GameObject)Instantiate(enemy1, GameObject.Find("rw_ins_point").transform.position, Quaternion.identity);
		}
		if (enemyIns2 == null)
		{
			enemyIns2 = (GameObject)Instantiate(enemy2, GameObject.Find("center_ins_point").transform.position, Quaternion.identity);
		}
	}
}
