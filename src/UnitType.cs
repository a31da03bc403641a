/// <summary>
/// Battle units come first, then the buildings from Dojo on.
/// </summary>
public enum UnitType { Archer, Samurai, Yari, Cavalry, Dojo, Sawmill }
