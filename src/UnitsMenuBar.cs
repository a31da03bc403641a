using System.Collections.Generic;

/// <summary>
/// A side's row of unit and power buttons, which holds up to Capacity of them.
/// </summary>
public class UnitsMenuBar
{
	public const int Capacity = 8;

	public readonly List<UnitPowerButton> Buttons = new List<UnitPowerButton>();

	public UnitsMenuBar()
	{
		Enabled = true;
	}

	public bool Enabled { get; set; }

	/// <summary>
	/// A free unit costs nothing to deploy. Null when the bar is full.
	/// </summary>
	public UnitPowerButton AddUnit(UnitType unitType, float fractionComplete, float iconScale, int cost, bool free)
	{
		return AddButton(unitType.ToString(), fractionComplete, free ? 0 : cost);
	}

	/// <summary>
	/// Null when the bar is full.
	/// </summary>
	public UnitPowerButton AddPower(PowerType powerType, float fractionComplete)
	{
		return AddButton(powerType.ToString(), fractionComplete, 0);
	}

	UnitPowerButton AddButton(string name, float fractionComplete, int cost)
	{
		if (Buttons.Count >= Capacity)
		{
			return null;
		}
		UnitPowerButton button = new UnitPowerButton(name, cost);
		button.FractionComplete = fractionComplete;
		button.RefreshProgressIndicator();
		Buttons.Add(button);
		return button;
	}
}
