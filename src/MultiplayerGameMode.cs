using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The rules of a two-player battle; the Level starts and updates the one on its GameObject.
/// </summary>
public abstract class MultiplayerGameMode : MonoBehaviour
{
	public abstract float MultiplayerGeneralSustainTime { get; }

	public abstract void MultiplayerModeStart();

	public abstract void MultiplayerModeUpdate();

	public abstract List<UnitType> MultiplayerInitialUnitsInUnitsBar();

	public abstract List<PowerType> MultiplayerInitialPowersInUnitsBar();
}
