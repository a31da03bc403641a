/// <summary>
/// Which of two run modes the game is in, Steam or Mobile.
/// </summary>
public enum RunMode { Steam, Mobile }
