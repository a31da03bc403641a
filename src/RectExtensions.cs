using UnityEngine;

public static class RectExtensions
{
	/// <summary>
	/// The rect with its position and size multiplied by scale, as from UI units to pixels.
	/// </summary>
	public static Rect Scale(this Rect rect, float scale)
	{
		return new Rect(rect.x * scale, rect.y * scale, rect.width * scale, rect.height * scale);
	}
}
