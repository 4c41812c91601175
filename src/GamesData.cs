/*
 * Serializable holder for a name, a link string and a sprite icon.
 */
using UnityEngine;

[System.Serializable]
public class GamesData {
	public string name;
	public string link;
	public Sprite icon;
}
