/*
 * Counts head and body hits when a shot's trigger overlaps a collider tagged Head or Body, and
 * updates the shared tallies in StaticSctipt, their labels and their sounds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Gameplay : MonoBehaviour {

	public Text bodyShootText;
	public Text headShootText;
	public AudioSource headShotSound;
	public AudioSource bodyShotSound;

	public GameObject headShotAnim;

	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	}

	void OnTriggerStay (Collider col)
	{
		if (StaticSctipt.isShoot && StaticSctipt.triggerChecker) {
			// Cleared before scoring and set again by triggerCheckerWaiter one second later, so at
			// most one hit is scored per second, even when several colliders overlap.
			StaticSctipt.triggerChecker = false;
		
			if (col.tag == "Head") {
				Debug.Log ("HeadShot");
				StaticSctipt.headShoot++;
				headShotSound.Play ();
				headShootText.text = StaticSctipt.headShoot.ToString ();
				headShotAnim.SetActive (true);
				// The headshot banner is hidden again after one second.
				StartCoroutine (headShotAnimWaiter (1f));
			}
			if (col.tag == "Body") {
				Debug.Log ("BodyShot");
				StaticSctipt.bodyShoot++;
				bodyShotSound.Play ();
				bodyShootText.text = StaticSctipt.bodyShoot.ToString ();
			}


			StartCoroutine (triggerCheckerWaiter (1f));
		}
	}

	IEnumerator triggerCheckerWaiter (float waitTime)
	{
		yield return new WaitForSeconds (waitTime);
		StaticSctipt.triggerChecker = true;
	}

	IEnumerator headShotAnimWaiter (float waitTime)
	{
		yield return new WaitForSeconds (waitTime);
		headShotAnim.SetActive (false);
	}
}
