/*
 * Makes an enemy bullet that turns to face the object named Player every frame and destroys itself
 * on its first collision, leaving a short-lived impact effect. Hitting anything tagged Player
 * costs 20 of the shared FireButton.MAX_HEALTH unless FireButton.in_health or show_resume is set.
 */
using System;
using UnityEngine;

[Serializable]
public class BulletTranslate : MonoBehaviour
{
	public float speed;

	public GameObject prefabwater;

	public GameObject prefabconcrete;

	public void Start()
	{
		PlayerPrefs.SetInt("isRewardVideo", 0);
	}

	public void Update()
	{
		// The reward flag must be 1 and health between 479 and 500 inclusive. This freezes time,
		// and setting counter_h to 1 keeps it from firing again.
		if (PlayerPrefs.GetInt("isRewardVideo") == 1 && FireButton.MAX_HEALTH <= 500 && FireButton.MAX_HEALTH >= 479 && FireButton.counter_h == 0)
		{
			Time.timeScale = 0.0f;
			FireButton.in_health = true;
			FireButton.counter_h = 1;
		}
		transform.LookAt(GameObject.Find("Player").transform.position + new Vector3(0.0f, 2f, 0.0f));
	}

	public void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag == "Player")
		{
			GameObject.Find("PlayerSolider").animation.Play("RunJump");
			ContactPoint contact = collision.contacts[0];
			// Turns the effect's up axis along the surface normal at the first contact.
			Quaternion rotation = Quaternion.FromToRotation(Vector3.up, contact.normal);
			GameObject effect = (GameObject)Instantiate(prefabwater, contact.point, rotation);
			UnityEngine.Object.Destroy(effect, 0.25f);
			if (!FireButton.in_health && !FireButton.show_resume)
			{
				FireButton.MAX_HEALTH -= 20;
			}
			UnityEngine.Object.Destroy(this.gameObject);
		}
		else
		{
			ContactPoint contact = collision.contacts[0];
			Quaternion rotation = Quaternion.FromToRotation(Vector3.up, contact.normal);
			GameObject effect = (GameObject)Instantiate(prefabconcrete, contact.point, rotation);
			UnityEngine.Object.Destroy(effect, 0.25f);
			UnityEngine.Object.Destroy(this.gameObject);
		}
	}
}
