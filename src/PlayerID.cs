/// <summary>
/// Names one of two players, the first or the second.
/// </summary>
public enum PlayerID { PlayerOne, PlayerTwo }
