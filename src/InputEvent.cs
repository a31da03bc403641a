/// <summary>
/// One input event; the finger's position is in screen pixels from the bottom-left corner.
/// </summary>
public class InputEvent
{
	public enum EventType { FingerDown, FingerMove, FingerUp, ZoomIn, ZoomInStep, ZoomOut, ZoomOutStep }

	public InputEvent(EventType type, float fingerX, float fingerY)
	{
		Type = type;
		FingerX = fingerX;
		FingerY = fingerY;
	}

	public EventType Type { get; private set; }

	public float FingerX { get; private set; }

	public float FingerY { get; private set; }
}
