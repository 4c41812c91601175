/*
 * Tracks the player's life as a 0-to-1 value in StaticSctipt.life. It drains while a Lion-tagged
 * collider is inside this trigger, comes back slowly through a self-restarting coroutine, and is
 * shown as the fill of lifeImage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AttackedScript : MonoBehaviour
{
	public Player playerScript;
	public GameObject bloodScreen;
	bool lifeSaved;
	public Image lifeImage;
	float life;
	int screenCount;
	bool withinTrigger;

	// Use this for initialization
	void Start ()
	{
		StaticSctipt.life = 1;
		isAttacked = true;
		screenCount = 0;
		life = 1;
		StartCoroutine (lifeSavedWaiter (0.01f));
	}

	void Update ()
	{
		// A lion within the trigger takes 0.1 life a second, about ten seconds from full.
		if (withinTrigger && StaticSctipt.life > 0) {
			StaticSctipt.life -= 0.1f * Time.deltaTime;
			bloodScreen.SetActive (true);
		}
		lifeImage.fillAmount = StaticSctipt.life;
		// isAttacked lets the round be lost only once.
		if (StaticSctipt.life <= 0 && isAttacked) {
			isAttacked = false;
			StaticSctipt.Attacked = true;
		}
	}

	void OnTriggerEnter (Collider col)
	{
		if (col.tag == "Lion")
			withinTrigger = true;
	}

	void OnTriggerExit (Collider col)
	{
		if (col.tag == "Lion")
			withinTrigger = false;
	}
	
	IEnumerator lifeSavedWaiter (float waitTime)
	{
		yield return new WaitForSeconds (waitTime);
		// Each tick adds 0.0002, and ticks come at most once per frame, so at 60 fps about 0.012
		// life returns each second.
		if (StaticSctipt.life < 1) {
			StaticSctipt.life += 0.0002f;

			// The blood screen is hidden on every 31st regenerating tick, while Update shows it
			// again on each frame a lion is inside.
			if (screenCount <= 0) {
				screenCount = 30;
				bloodScreen.SetActive (false);
			} else {
				screenCount--;
			}

		}
		StartCoroutine (lifeSavedWaiter (0.01f));
	}

	bool isAttacked;

}
