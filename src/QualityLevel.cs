/// <summary>
/// A quality setting with a single value, None.
/// </summary>
public enum QualityLevel { None }
