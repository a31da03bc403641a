/// <summary>
/// Casts to -1 or 1; default(Side) is 0, which names neither side.
/// </summary>
public enum Side { Left = -1, Right = 1 }
