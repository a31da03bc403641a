/*
 * Runs one scripted scenario, chosen by the first argument, and prints what the game produced.
 * Each runner except Store builds its scene through Scenes, whose builders first empty the
 * previous scene. It then advances that scene with Frame.Run at Scenes.FrameTime per frame, while
 * Scenes feeds in keys, clicks and wheel steps. Results are read back from shared static state:
 * LevelBase.TheLevelBase's UI elements, Time.time, Application.loadedLevelName and the post lists
 * of FacebookAndroid and TwitterAndroid. Store builds no scene and only calls the static members
 * of InGamePurchasingInterface.
 */
using System;
using System.Collections.Generic;
using UIDialogs;
using UnityEngine;

/// <summary>
/// The start: runs the scene named on the command line with the input that follows it, and prints
/// what the game computed.
/// </summary>
public static class Program
{
	const string Usage = @"dotnet run --project example -- SCENE [input...]
  profile NAME...           menu scene on Steam: types each NAME and clicks OK
  letter LEVEL [WHEEL...]   letter scene, then each wheel step (such as -3 2), then next
  victory EVENT...          battle scene with one objective of each kind for the left side;
                            events: deploy|destroy|kill|orphan:UNITTYPE:Left|Right, gain:RESOURCE:AMOUNT
  multiplayer 2|3 SECONDS   two-player battle in that game mode, bars shown at each spawn
  flora WIND SECONDS        trees in the wind (Steady, Mild, Fierce or None)
  store XP                  the experience packs, the closest for XP, and a purchase
  social OUTCOME [TEXT]     sign-in outcome signin, cancel or fail; post, tweet TEXT, dashboard";

	public static void Main(string[] args)
	{
		// The remaining arguments are handed on; runners that index input[0] or input[1] directly
		// need those arguments to be present.
		string[] input = args.Length > 1 ? args[1..] : new string[0];
		// With no arguments the empty string falls through to the default case, which prints
		// Usage.
		switch (args.Length > 0 ? args[0] : string.Empty)
		{
			case "profile": Profile(input); break;
			case "letter": Letter(input); break;
			case "victory": Victory(input); break;
			// Scenes.Battle only knows modes 2 and 3; any other number yields a battle with no
			// game mode.
			case "multiplayer": Multiplayer(int.Parse(input[0]), float.Parse(input[1])); break;
			// Enum.Parse here is case-sensitive, so WIND must spell a Flora.Wind member exactly.
			case "flora": Trees((Flora.Wind)Enum.Parse(typeof(Flora.Wind), input[0]), float.Parse(input[1])); break;
			case "store": Store(int.Parse(input[0])); break;
			case "social": Social(input[0], input.Length > 1 ? input[1] : "Hello"); break;
			default: Console.WriteLine(Usage); break;
		}
	}

	static void Profile(string[] names)
	{
		Scenes.Menu(RunMode.Steam);
		foreach (string name in names)
		{
			// Twelve backspaces erase up to twelve characters left from the previous name before
			// the new one is typed, all in one frame.
			Scenes.Type(name, 12);
			// Shown returns null unless an enabled element uses the menu_accept texture, so the
			// accept button must be on screen here.
			Scenes.Click(Scenes.Shown("menu_accept").ScreenRect);
			// Stays null when no profile became active, and then only the on-screen messages are
			// printed.
			PlayerProfile profile = ProfileManager.ActivePlayerProfile;
			string shown = string.Join(" | ", Scenes.Texts());
			Console.WriteLine("\"" + name + "\": " + (shown.Length > 0 ? "shows " + shown : "no message") + (profile == null ? string.Empty : "; active profile " + profile.Name + ", level loaded: " + Application.loadedLevelName));
		}
	}

	static void Letter(string[] input)
	{
		Scenes.Letter(input[0]);
		UILabel letter = (UILabel)Scenes.Shown("LetterBackgroundPC");
		// Substring(0, 100) needs a text of at least 100 characters; newlines are escaped to keep
		// the output on one line.
		Console.WriteLine("Letter: " + letter.Text.Substring(0, 100).Replace("\n", "\\n") + "...");
		// Forty frames of 0.1 s each cover 4 s of voiceover, printed every 10 frames, at about 1,
		// 2, 3 and 4 s.
		for (int frame = 1; frame <= 40; frame++)
		{
			Frame.Run(Scenes.FrameTime);
			if (frame % 10 == 0)
			{
				PrintScroll(string.Format("{0:0.0} s of voiceover", Time.time), letter);
			}
		}
		for (int i = 1; i < input.Length; i++)
		{
			// Parsed as a float, so "-3" gives three steps of -1 each, and "2.5" runs step 0, 1
			// and 2, which is three steps of +1.
			float steps = float.Parse(input[i]);
			for (int step = 0; step < Math.Abs(steps); step++)
			{
				Scenes.Wheel(Math.Sign(steps));
			}
			PrintScroll("wheel " + input[i], letter);
		}
		Scenes.Click(Scenes.Shown("letter_next").ScreenRect);
		Console.WriteLine("next: shows " + string.Join(" | ", Scenes.Texts()) + ", level loaded: " + Application.loadedLevelName);
	}

	static void PrintScroll(string when, UILabel letter)
	{
		// Each arrow is reported by whether an enabled element uses that texture; the names must
		// match the texture names exactly, including case.
		Console.WriteLine(string.Format("{0}: text at y {1:0.0}, up arrow {2}, down arrow {3}", when, letter.TextRect.y, Scenes.Shown("Letter_scrollUp") != null, Scenes.Shown("letter_scrollDown") != null));
	}

	static void Victory(string[] events)
	{
		Level level = Scenes.Battle(0);
		UILabel background = new UILabel(10f, 10f, 50f, (Texture)null, false, level.UIManager);
		VictoryCondition[] conditions =
		{
			new HaveBuildingsVictoryCondition(Side.Left, UnitType.Dojo, 2, level, background),
			new HaveResourceAmountVictoryCondition(Side.Left, ResourceType.Gold, 200, level),
			new KillBattleUnitsVictoryCondition(Side.Left, 3, level, background),
			new KillBuildingsVictoryCondition(Side.Left, 1, level, background),
			new KillUnitsVictoryCondition(Side.Left, UnitType.Archer, 2, level, background)
		};
		List<Unit> units = new List<Unit>();
		foreach (string battleEvent in events)
		{
			// "kill:Archer:Right" splits into kill, Archer and Right, while "gain:Gold:50" carries
			// the amount in words[2].
			string[] words = battleEvent.Split(':');
			if (words[0] == "gain")
			{
				level.AddResource(Side.Left, (ResourceType)Enum.Parse(typeof(ResourceType), words[1]), int.Parse(words[2]));
				continue;
			}
			UnitType type = (UnitType)Enum.Parse(typeof(UnitType), words[1]);
			Side side = (Side)Enum.Parse(typeof(Side), words[2]);
			// The most recent matching unit is reused; if there is none, one is created on the
			// spot, so "kill:Archer:Right" works without an earlier deploy.
			Unit unit = units.FindLast(u => u.Type == type && u.Side == side);
			if (unit == null || words[0] == "deploy")
			{
				// Units are spaced 5 apart on x by the list's count, which shrinks after kills, so
				// positions can repeat.
				Vector3 position = new Vector3(units.Count * 5f, 0f, 0f);
				unit = Unit.IsBuildingUnit(type) ? (Unit)new BuildingUnit(type, side, position) : new BattleUnit(type, side, position);
				units.Add(unit);
			}
			if (words[0] == "deploy")
			{
				level.DeployUnit(unit);
			}
			else if (words[0] == "orphan")
			{
				((BuildingUnit)unit).IsOrphaned = true;
			}
			else
			{
				// Dropping the unit here makes later events of the same type and side pick an
				// earlier unit or a new one.
				units.Remove(unit);
				if (words[0] == "kill")
				{
					// Level.KillUnit also calls DestroyUnit, so a kill raises both the killed and
					// the destroyed events.
					level.KillUnit(unit);
				}
				else
				{
					level.DestroyUnit(unit);
				}
			}
		}
		foreach (VictoryCondition condition in conditions)
		{
			Console.WriteLine(string.Format("{0}: {1:0.00} complete, message {2}, focal point {3}", condition.GetType().Name, condition.FractionComplete, condition.ProgressMessage ?? "(none)", condition.FocalPoint));
		}
	}

	static void Multiplayer(int mode, float seconds)
	{
		Level level = Scenes.Battle(mode);
		// -1 can never equal a button count, so the first pass always prints.
		int buttons = -1;
		while (true)
		{
			List<string> bars = new List<string>();
			foreach (Side side in new Side[] { Side.Left, Side.Right })
			{
				List<string> bar = new List<string>();
				foreach (UnitPowerButton button in level.UnitsMenuBarForSide(side).Buttons)
				{
					bar.Add(button.Name + " " + button.ProgressIndicator);
				}
				bars.Add(side + ": " + string.Join(", ", bar));
			}
			// A change in the total number of buttons marks a spawn, and only then, or at the end,
			// are the bars printed.
			int count = level.UnitsMenuBarForSide(Side.Left).Buttons.Count + level.UnitsMenuBarForSide(Side.Right).Buttons.Count;
			// Checked before the next frame runs, so the last print shows the timer just after it
			// reaches seconds.
			bool end = level.GameplayTimer >= seconds;
			if (count != buttons || end)
			{
				Console.WriteLine(string.Format("{0:0.0} s\n  {1}\n  {2}", level.GameplayTimer, bars[0], bars[1]));
				buttons = count;
			}
			if (end)
			{
				return;
			}
			Frame.Run(Scenes.FrameTime);
		}
	}

	static void Trees(Flora.Wind windType, float seconds)
	{
		float[] treePositions = { -40f, -10f, 20f, 45f };
		Scenes.Trees(windType, treePositions);
		GameObject[] trees = GameObject.FindGameObjectsWithTag("AnimatedFlora");
		// The 0.001 margin keeps float rounding in the summed 0.1 s steps from adding an extra
		// frame; with 2 seconds the loop stops after about 20 frames.
		for (int frame = 1; Time.time < seconds - 0.001f; frame++)
		{
			Frame.Run(Scenes.FrameTime);
			if (frame % 10 == 0)
			{
				Console.WriteLine(string.Format("{0:0.0} s", Time.time));
				for (int i = 0; i < trees.Length; i++)
				{
					// As Scenes.Trees builds them, material 0 is the bark and material 1 the
					// leaves.
					Material[] materials = trees[i].transform.renderer.materials;
					Console.WriteLine(string.Format("  tree at x {0}: _Wind {1:0.000}, _WindEdgeFlutter {2:0.000}, trunk _Animate {3}", treePositions[i], materials[1].GetVector("_Wind").x, materials[1].GetFloat("_WindEdgeFlutter"), materials[0].GetFloat("_Animate")));
				}
			}
		}
	}

	static void Store(int experience)
	{
		new InGamePurchasingInterface();
		InGamePurchasingInterface.RequestProducts();
		foreach (InGameProduct product in InGamePurchasingInterface.Products)
		{
			Console.WriteLine(product.ID + ": " + product.Name + ", " + product.Desc + " " + product.Cost);
		}
		// Null when no pack fits, which prints "none" and skips the purchase.
		InGameProduct closest = InGamePurchasingInterface.ClosestProductForRequiredExperience(experience);
		Console.WriteLine("closest pack for " + experience + " EXP: " + (closest == null ? "none" : closest.ID));
		Console.WriteLine("can buy products now: " + InGamePurchasingInterface.CanBuyProductsNow());
		if (closest != null)
		{
			InGamePurchasingInterface.BuyProduct(closest.ID, (result, description) => Console.WriteLine("purchase " + result + ": " + description));
			Console.WriteLine("purchase of " + closest.ID + " pending: " + InGamePurchasingInterface.HasPendingTransaction);
		}
	}

	static void Social(string outcome, string text)
	{
		// Mobile run mode makes LevelBase.Awake load the mobile string table.
		Scenes.Tuning(RunMode.Mobile);
		// DialogDisplay.OpenDialog reads its text through LevelBase.TheLevelBase, which this
		// object provides once the frame below runs its Awake.
		new GameObject("Level").AddComponent<LevelBase>();
		Frame.Run(Scenes.FrameTime);
		if (outcome != "fail")
		{
			// signin sets null and cancel sets an empty string; fail leaves both login errors as
			// they were.
			FacebookAndroid.LoginError = outcome == "cancel" ? string.Empty : null;
			TwitterAndroid.LoginError = FacebookAndroid.LoginError;
		}
		new FaceBookInterface();
		new TwitterInterface();
		DialogDisplay dialog = DialogDisplay.Instance();

		FaceBookInterface.PostToWall();
		Console.WriteLine("Facebook: posted [" + string.Join(", ", FacebookAndroid.Posts) + "], dialog: " + (dialog.Message ?? "none"));
		// Clicking OK closes the Facebook dialog, so the Twitter step starts with none open.
		if (dialog.Message != null)
		{
			Scenes.Click(dialog.OkButtonRect);
		}

		// An empty error string is printed as "(cancelled)".
		TwitterInterface.Tweet(error => Console.WriteLine("Twitter error: " + (error.Length > 0 ? error : "(cancelled)")));
		// OpenInputDialog joins the title and the prompt with a newline, shown here as " / ".
		Console.WriteLine("Twitter: dialog: " + (dialog.Message ?? "none").Replace("\n", " / "));
		if (dialog.Message != null)
		{
			// The typed text fills the input field, and OK then passes InputText to the dialog's
			// post action.
			Scenes.Type(text);
			Scenes.Click(dialog.OkButtonRect);
		}
		Console.WriteLine("Twitter: posted [" + string.Join(", ", TwitterAndroid.Posts) + "]");
		GameCentreInterface.OpenDashboard();
	}
}
