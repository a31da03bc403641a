using UnityEngine;

/// <summary>
/// An element with text, drawn in TextRect (UI units from the element's top-left corner).
/// </summary>
public class UILabel : UIElement
{
	public UILabel(float x, float y, float depth, ManagedTextureID textureID, UIManager uiManager)
		: base(x, y, depth, textureID, uiManager)
	{
	}

	public UILabel(float x, float y, float depth, Texture texture, bool managedTexture, UIManager uiManager)
		: base(x, y, depth, texture, managedTexture, uiManager)
	{
	}

	public string Text { get; set; }

	public UISkins TextSkin { get; set; }

	public Color TextColour { get; set; }

	public bool TextBorder { get; set; }

	public TextAnchor TextAnchor { get; set; }

	public UIManager.ScaleAxisPriority ScaleAxisPriority { get; set; }

	public Rect TextRect { get; set; }

	public override void Draw()
	{
		base.Draw();
		if (!string.IsNullOrEmpty(Text))
		{
			DrawTextDetails();
		}
	}

	/// <summary>
	/// Draws the text and gives its size in screen pixels: the text rect's width and the height of
	/// the text wrapped at that width.
	/// </summary>
	public Vector2 DrawTextDetails()
	{
		Rect screenRect = ScreenRect;
		float scale = m_uiManager.UIScale;
		float width = TextRect.width * scale;
		float height = TextSkin.Skin.label.CalcHeight(new GUIContent(Text), width);
		GUI.Label(new Rect(screenRect.x + TextRect.x * scale, screenRect.y + TextRect.y * scale, width, height), Text);
		return new Vector2(width, height);
	}
}
