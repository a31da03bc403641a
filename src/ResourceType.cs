/// <summary>
/// Lists four resource kinds, numbered 0 to 3 in declaration order.
/// </summary>
public enum ResourceType { Gold, Wood, Iron, Honour }
