/// <summary>
/// The only finger id, which InputCollector uses for mouse input.
/// </summary>
public enum FingerID { PrimaryFinger }
