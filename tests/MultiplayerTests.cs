/*
 * Runs multiplayer battles and inspects both sides' unit bars, plus private spawn fields of the
 * game mode read through reflection. It checks the starting buttons, the progress text, the spawn
 * delay as it moves over time, repeat-free dealing from the unit pools, and that a disabled bar
 * does not fill.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MultiplayerTests
{
	static List<string> Names(UnitsMenuBar bar)
	{
		return bar.Buttons.ConvertAll(button => button.Name);
	}

	static object Field(MultiplayerGameMode2 mode, string name)
	{
		// GetField returns null for an unknown name, so a renamed private field makes this throw
		// instead of returning a value.
		return typeof(MultiplayerGameMode2).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(mode);
	}

	[Fact]
	public void BothBarsGetTheInitialButtonsThenSpawnedOnesThatFill()
	{
		foreach (int mode in new[] { 2, 3 })
		{
			Level level = Scenes.Battle(mode);
			while (level.GameplayTimer < 25f)
			{
				Frame.Run(Scenes.FrameTime);
			}
			foreach (Side side in new[] { Side.Left, Side.Right })
			{
				UnitsMenuBar bar = level.UnitsMenuBarForSide(side);
				Assert.Equal(new[] { "Archer", "Samurai", "RainOfSteel", "Reinforce" }, Names(bar).GetRange(0, 4));
				Assert.Equal(8, bar.Buttons.Count);
				foreach (UnitPowerButton button in bar.Buttons)
				{
					Assert.InRange(button.FractionComplete, 0f, 1f);
					// Progress text is the rounded percentage, for example 0.456 becomes "46%".
					Assert.Equal(Mathf.RoundToInt(button.FractionComplete * 100f) + "%", button.ProgressIndicator);
				}
				Assert.True(bar.Buttons[7].FractionComplete < 1f);
			}
		}
	}

	[Fact]
	public void PoolsAreDealtWithoutRepeatsAndTheDelayBlends()
	{
		Level level = Scenes.Battle(2);
		MultiplayerGameMode2 mode = level.GetComponent<MultiplayerGameMode2>();
		while (level.GameplayTimer < 30f)
		{
			Frame.Run(0.5f);
		}
		// At 30 s the delay is still close to its starting value, and by 70 s it has settled at
		// 10, so it blends between the two over time.
		Assert.InRange((float)Field(mode, "m_unitSpawnDelay"), 14.9f, 15f);
		while (level.GameplayTimer < 70f)
		{
			Frame.Run(0.5f);
		}
		Assert.Equal(10f, (float)Field(mode, "m_unitSpawnDelay"));

		// Equal start and end frequencies with a zero period fix the spawn rate, and an empty
		// power pool leaves only units to deal before the mode restarts.
		mode.UnitSpawnFrequencyStart = mode.UnitSpawnFrequencyEnd = 1f;
		mode.UnitSpawnFrequencyPeriod = 0f;
		mode.PowerSpawnPool = new List<PowerType>();
		UnitsMenuBar left = level.UnitsMenuBarForSide(Side.Left);
		UnitsMenuBar right = level.UnitsMenuBarForSide(Side.Right);
		left.Buttons.Clear();
		right.Buttons.Clear();
		mode.MultiplayerModeStart();
		for (int frame = 0; frame < 29; frame++)
		{
			Frame.Run(0.25f);
		}
		foreach (UnitsMenuBar bar in new[] { left, right })
		{
			List<string> names = Names(bar);
			Assert.Equal(8, names.Count);
			// Each group of four drawn buttons holds no duplicates, so a pool is used up before
			// any of its units repeats.
			Assert.Equal(4, new HashSet<string>(names.GetRange(0, 4)).Count);
			Assert.Equal(4, new HashSet<string>(names.GetRange(4, 4)).Count);
		}
		for (int frame = 0; frame < 4; frame++)
		{
			Frame.Run(0.25f);
		}
		Assert.Equal(8, left.Buttons.Count);
		// The extra second of frames leaves the full bar at eight buttons, while the first working
		// pool is left holding three units.
		Assert.Equal(3, ((List<UnitType>[])Field(mode, "m_workingUnitSpawnPools"))[0].Count);

		left.Buttons.Clear();
		right.Buttons.Clear();
		right.Enabled = false;
		for (int frame = 0; frame < 6; frame++)
		{
			Frame.Run(0.25f);
		}
		Assert.Equal("50%", left.Buttons[0].ProgressIndicator);
		// 1.5 s of frames fills the enabled bar's first button to 50%, while the disabled bar
		// stays at 0%.
		Assert.Equal("0%", right.Buttons[0].ProgressIndicator);
	}
}
