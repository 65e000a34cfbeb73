/*
 * Serializable data holding two menu GameObjects and a flag; it has no behavior of its own.
 */
using UnityEngine;
[System.Serializable]
public class ActivateAndDeactivateMenu{
	public GameObject DeactivateMenu;
	public GameObject ActivateMenu;
	public bool isDisable;
}
