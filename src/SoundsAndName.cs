/*
 * Serializable pairing of a name, an audio clip and a 0 to 1 volume defaulting to 0.5.
 */
using UnityEngine;

[System.Serializable]
public class SoundsAndName  {

	public string name;
	public AudioClip clip;
	[Range(0,1f)]
	public float volume = 0.5f;
}
