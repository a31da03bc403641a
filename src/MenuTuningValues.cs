/*
 * Holds the accept and cancel button sounds of the menus, with volumes that default to 1.
 */
using UnityEngine;

public class MenuTuningValues : MonoBehaviour
{
	public AudioClip AnyMenuAcceptButtonSound;
	public float AnyMenuAcceptButtonSoundVolume = 1f;
	public AudioClip AnyMenuCancelButtonSound;
	public float AnyMenuCancelButtonSoundVolume = 1f;
}
