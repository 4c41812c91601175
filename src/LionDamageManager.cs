using UnityEngine;

/// <summary>
/// Lion that loses hp to each hit; the hit that brings hp to zero counts one kill toward the target.
/// </summary>
public class LionDamageManager : MonoBehaviour
{
	public int hp = 100;

	public void ApplyDamage (int damage, Vector3 velosity, float distance, int suffix, bool isHead)
	{
		// Dead lions ignore further hits, so a kill counts once.
		if (hp <= 0)
			return;

		hp -= damage;
		if (hp <= 0) {
			StaticSctipt.kills--;
			StaticSctipt.killsCountToView++;
			GetComponent<Animation> ().CrossFade ("death", 0.1f);
			// Destroy is delayed so the death animation can finish; it also frees a survival slot.
			Object.Destroy (gameObject, 4f);
		}
	}
}
