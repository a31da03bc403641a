using UnityEngine;

/// <summary>
/// A unit or power button of a units bar, whose progress indicator fills as it comes ready.
/// </summary>
public class UnitPowerButton
{
	public UnitPowerButton(string name, int cost)
	{
		Name = name;
		Cost = cost;
	}

	public string Name { get; private set; }

	public int Cost { get; private set; }

	public float FractionComplete { get; set; }

	/// <summary>
	/// The progress the button shows, as of its last refresh.
	/// </summary>
	public string ProgressIndicator { get; private set; }

	public void RefreshProgressIndicator()
	{
		ProgressIndicator = Mathf.RoundToInt(FractionComplete * 100f) + "%";
	}
}
