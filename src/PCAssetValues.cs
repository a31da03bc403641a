using UnityEngine;

/// <summary>
/// The letter's textures for the PC and Mac run modes.
/// </summary>
public class PCAssetValues : MonoBehaviour
{
	public Texture LetterBackgroundPC;
	public Texture LetterTopTexturePC;
}
