/*
 * Shows a lion's health bar that turns to face the camera, refreshed every half second rather than
 * every frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CameraFacingBillboard : MonoBehaviour
{
	Camera m_Camera;
	float hitPointDiv;
	float hitPoints;
	public LionDamageManager lionDamageManager;

	void Start ()
	{
		m_Camera = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<Camera> ();
		// The hp at Start is taken as full health: with 100 here, a later hp of 40 gives a fill of
		// 0.4.
		hitPointDiv = lionDamageManager.hp;
		StartCoroutine (AlternativeUpdate (0.5f));
	}
	
	IEnumerator AlternativeUpdate (float w)
	{
		transform.LookAt (transform.position + m_Camera.transform.rotation * Vector3.forward, m_Camera.transform.rotation * Vector3.up);
		hitPoints = lionDamageManager.hp;
		transform.GetChild (0).GetComponent<Image> ().fillAmount = hitPoints / hitPointDiv;
		// The bar and its second child show only while the fill is strictly between 0 and 1, so
		// they stay hidden at full health and at death.
		if (transform.GetChild (0).GetComponent<Image> ().fillAmount < 1 && transform.GetChild (0).GetComponent<Image> ().fillAmount > 0) {
			transform.GetChild (0).gameObject.SetActive (true);
			transform.GetChild (1).gameObject.SetActive (true);
		} else {
			transform.GetChild (0).gameObject.SetActive (false);
			transform.GetChild (1).gameObject.SetActive (false);
		}
		yield return new WaitForSeconds (w);
		StartCoroutine (AlternativeUpdate (w));
	}
}
