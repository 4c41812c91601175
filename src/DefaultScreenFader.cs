using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Full-screen image that fades to opaque and back, covering what changes underneath.
/// </summary>
public class DefaultScreenFader : MonoBehaviour
{
	// The intro hides its splash 1.3 s after starting the fade, once the screen is covered.
	float fadeTime = 1.3f;

	public void myScreenFadeerFunction ()
	{
		StartCoroutine (fade ());
	}

	IEnumerator fade ()
	{
		Image image = GetComponent<Image> ();
		Color color = image.color;
		for (color.a = 0; color.a < 1; color.a += Time.deltaTime / fadeTime) {
			image.color = color;
			yield return null;
		}
		for (color.a = 1; color.a > 0; color.a -= Time.deltaTime / fadeTime) {
			image.color = color;
			yield return null;
		}
		color.a = 0;
		image.color = color;
	}
}
