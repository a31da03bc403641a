/// <summary>
/// A player's profile: its name is fixed at creation, and its experience starts at 0.
/// </summary>
public class PlayerProfile
{
	public PlayerProfile(string name)
	{
		Name = name;
	}

	public string Name { get; private set; }

	public int Experience { get; set; }
}
