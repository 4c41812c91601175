/*
 * Drives a hunted animal that walks or idles on a nav agent and breaks into a run once the nearest
 * Lion-tagged object comes within runRange. A shot kills it through ApplyDamage, Dead and
 * AfterDead, which set StaticSctipt.animalHunted; LionAttacked sets
 * StaticSctipt.animalKilledByLion instead. hp also serves as the alive flag: once it is 0, Update,
 * attackWaiter and ApplyDamage do nothing.
 */
using UnityEngine;
using System.Collections;
using SWS;

public class AnimalsDamageManager : MonoBehaviour
{
	public int hp = 100;
	public AudioClip hitSound;
	public AudioClip attackSound;
	public AudioClip deathSound;
	AudioSource audioSource;
	float distancedamage;
	Animation anim;
	navMove navMove;
	UnityEngine.NavMeshAgent agent;

	public GameObject target;
	public float runRange = 15f;

	public GameObject headshotAnimText;

	public float runSpeed = 3.5f;
	public float walkSpeed = 1.5f;

	public bool startIdle;

	// Use this for initialization
	void Start ()
	{
		audioSource = GetComponent<AudioSource>();
		navMove = transform.GetComponent<navMove> ();
		agent = transform.GetComponent<UnityEngine.NavMeshAgent> ();
		anim = transform.GetChild (0).GetComponent<Animation> ();
		checkTarget ();
		if (startIdle) {
			anim.CrossFade ("idle", 0.1f);
			navMove.Stop ();
		} else {
			anim.CrossFade ("walk", 0.1f);
			agent.speed = walkSpeed;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (hp > 0) {
			// Rescanned each frame so target stays the nearest lion as lions move.
			checkTarget ();

			if (target == null)
				return;

			float distance = Vector3.Distance (transform.position, target.transform.position);

			// The IsPlaying check keeps CrossFade from restarting the run clip every frame while a
			// lion is in range.
			if (distance < runRange && !anim.IsPlaying ("run")) {
				anim.CrossFade ("run", 0.1f);
				agent.speed = runSpeed;
			}
		}
	}

	IEnumerator attackWaiter(float w)
	{
		if (hp > 0) {
			if (attackSound) 
			{
				audioSource.clip = attackSound;
				audioSource.Play();
			}
			anim.CrossFade ("jumpAttack", 0.1f);
			yield return new WaitForSeconds (w);
			anim.CrossFade ("bite", 0.1f);
		}
	}
	
	/// <summary>
	/// damage and velosity are not used, so any hit while alive is fatal; the hp check makes a
	/// second hit do nothing.
	/// </summary>
	public void ApplyDamage (int damage, Vector3 velosity, float distance, int suffix, bool isHead)
	{
		if (hp <= 0)
			return;
		
		distancedamage = distance;
		hp = 0;
		Dead (suffix, isHead);
	}

	public void AfterDead (int suffix, bool isHead)
	{
		StaticSctipt.animalHunted = true;
	}

	public void Dead (int suffix, bool isHead)
	{
		navMove.Stop ();

		if (isHead) {
			StartCoroutine (headshotWait (0.95f));
		}
		// Play the Death animation
		anim.CrossFade ("death", 0.1f);
		if (deathSound) {
			audioSource.clip = deathSound;
			audioSource.Play ();
		}

		// The four-second delay leaves time for the death clip and sound before the object is
		// removed.
		Object.Destroy (gameObject, 4f);
		AfterDead (suffix, isHead);
	}

	public void LionAttacked ()
	{
		// Zeroing hp stops Update and any later ApplyDamage; unlike Dead, this path does not
		// destroy the object.
		hp = 0;
		navMove.Stop ();
		anim.CrossFade ("death", 0.1f);
		if (deathSound) {
			audioSource.clip = deathSound;
			audioSource.Play ();
		}
		StaticSctipt.animalKilledByLion = true;
	}

	IEnumerator headshotWait (float w)
	{
		GameObject headshotParent = GameObject.FindGameObjectWithTag ("HeadshotParent");
		if (headshotParent) {
			GameObject temp = GameObject.Instantiate (headshotAnimText);
			temp.transform.parent = headshotParent.transform;
			temp.transform.localPosition = Vector3.zero;
			temp.transform.rotation = Quaternion.identity;
			temp.SetActive (true);
			yield return new WaitForSeconds (w);
			GameObject.Destroy (temp);
		}
	}

	public void checkTarget ()
	{
		// Distances are compared squared, which keeps the same order and skips a square root; with
		// no Lion-tagged objects, target keeps its previous value.
		float distance = Mathf.Infinity;

		GameObject[] gos = GameObject.FindGameObjectsWithTag ("Lion");
		
		for (int i = 0; i < gos.Length; i++) {

			Vector3 diff = gos [i].transform.position - transform.position;
			float curDistance = diff.sqrMagnitude;
			if (curDistance < distance) {
				distance = curDistance;
				target = gos [i];
			}
		}
	}
}
