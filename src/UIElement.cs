using UnityEngine;

/// <summary>
/// A textured element of the UI. X and Y are offsets in UI units from the Origin corner of the UI
/// window; its size comes from the texture unless set. Elements start disabled.
/// </summary>
public class UIElement
{
	protected readonly UIManager m_uiManager;

	public UIElement(float x, float y, float depth, ManagedTextureID textureID, UIManager uiManager)
		: this(x, y, depth, (Texture)Resources.Load("Textures/" + textureID, typeof(Texture)), true, uiManager)
	{
	}

	public UIElement(float x, float y, float depth, Texture texture, bool managedTexture, UIManager uiManager)
	{
		X = x;
		Y = y;
		Depth = depth;
		Texture = texture;
		if (texture != null)
		{
			SetSize(texture.width, texture.height);
		}
		m_uiManager = uiManager;
		m_uiManager.Elements.Add(this);
	}

	public float X { get; set; }

	public float Y { get; set; }

	public float Depth { get; private set; }

	public Texture Texture { get; private set; }

	public OriginType Origin { get; set; }

	public bool Enabled { get; set; }

	public float Width { get; private set; }

	public float Height { get; private set; }

	public Vector2 Position
	{
		get { return new Vector2(X, Y); }
		set
		{
			X = value.x;
			Y = value.y;
		}
	}

	/// <summary>
	/// Where the element is on the screen, in GUI pixels from the top-left corner.
	/// </summary>
	public Rect ScreenRect
	{
		get
		{
			Rect window = m_uiManager.UIWindowRect;
			float left = (Origin == OriginType.TopRight || Origin == OriginType.BottomRight) ? window.width - X - Width : X;
			float top = (Origin == OriginType.BottomLeft || Origin == OriginType.BottomRight) ? window.height - Y - Height : Y;
			return new Rect(window.x + left, window.y + top, Width, Height).Scale(m_uiManager.UIScale);
		}
	}

	public void SetSize(float width, float height)
	{
		Width = width;
		Height = height;
	}

	public void SetScreenCentrePosition()
	{
		X = (m_uiManager.UIWidth - Width) * 0.5f;
		Y = (m_uiManager.UIHeight - Height) * 0.5f;
	}

	public virtual void Draw()
	{
		if (Texture != null)
		{
			GUI.DrawTexture(ScreenRect, Texture);
		}
	}

	public void Destroy()
	{
		Enabled = false;
		m_uiManager.Elements.Remove(this);
	}
}
