using System;
using UnityEngine;

/// <summary>
/// A label that raises OnClicked, with its sound, when a finger is lifted over it.
/// </summary>
public class UIButton : UILabel
{
	public UIButton(float x, float y, float depth, ManagedTextureID textureID, UIManager uiManager)
		: base(x, y, depth, textureID, uiManager)
	{
	}

	public event Action<UIElement, Vector2> OnClicked;

	public AudioClip ClickedSound { get; set; }

	public float ClickedSoundVolume { get; set; }

	public void Click(Vector2 position, AudioSource audioSource)
	{
		if (ClickedSound != null)
		{
			audioSource.PlayOneShot(ClickedSound, ClickedSoundVolume);
		}
		if (OnClicked != null)
		{
			OnClicked(this, position);
		}
	}
}
