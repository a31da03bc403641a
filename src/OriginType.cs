/// <summary>
/// The window corner from which a UI element's X and Y are measured.
/// </summary>
public enum OriginType { TopLeft, TopRight, BottomLeft, BottomRight }
