/*
 * Dims the attached Light by lighting units per second while it is enabled and above zero. With
 * flashFlg set, the light stays off for flashTimer seconds (0.3 by default) before it turns on and
 * starts fading.
 */
using System;
using UnityEngine;

[Serializable]
public class Lighting : MonoBehaviour
{
	public float lighting;

	public Light lightPower;

	public bool flashFlg;

	public float flashTimer;

	public Lighting()
	{
		lighting = 1f;
		flashTimer = 0.3f;
	}

	public System.Collections.IEnumerator Start()
	{
		lightPower = light;
		if (flashFlg)
		{
			lightPower.enabled = false;
			yield return new WaitForSeconds(flashTimer);
			lightPower.enabled = true;
		}
	}

	public void Update()
	{
		if (lightPower.intensity > 0f && lightPower.enabled)
		{
			lightPower.intensity -= lighting * Time.deltaTime;
		}
	}
}
