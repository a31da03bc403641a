/*
 * Loads the letter scene and follows the label's text rectangle over time. The text scrolls on its
 * own with the voiceover, and mouse-wheel input takes over that scrolling. The tests also check
 * the paragraph indents, the scroll limits with their arrow icons, and the button that loads the
 * next level.
 */
using UnityEngine;
using Xunit;

public class LetterTests
{
	static float TextY()
	{
		return ((UILabel)Scenes.Shown("LetterBackgroundPC")).TextRect.y;
	}

	static void Wait(int frames)
	{
		for (int frame = 0; frame < frames; frame++)
		{
			Frame.Run(Scenes.FrameTime);
		}
	}

	[Fact]
	public void TheLetterScrollsWithTheVoiceoverThenLoadsTheNextLevel()
	{
		Scenes.Letter("Chap1_11");
		float top = TextY();
		Wait(10);
		float scrolled = TextY();
		// The y value falls as the text moves up, so a lower value means the letter has scrolled.
		Assert.True(scrolled < top);
		Assert.Null(Scenes.Shown("letter_next"));
		Scenes.Wheel(-1f);
		Wait(10);
		float wheeled = TextY();
		Assert.True(wheeled <= scrolled - 20f);
		Wait(10);
		// After a wheel scroll the text no longer moves on its own, so ten more frames leave it at
		// the same position.
		Assert.Equal(wheeled, TextY());
		Scenes.Click(Scenes.Shown("letter_next").ScreenRect);
		Assert.Equal("Chap1_11", Application.loadedLevelName);
		Assert.Contains("Chapter 1: The Crossing", Scenes.Texts());
	}

	[Fact]
	public void ParagraphsAreIndentedAndScrollingStaysWithinTheText()
	{
		Scenes.Letter("Chap1_11");
		string indent = new string(' ', 10);
		string text = ((UILabel)Scenes.Shown("LetterBackgroundPC")).Text;
		Assert.StartsWith(indent + "This is", text);
		Assert.Contains(".\n" + indent + "A second", text);
		// A blank line between paragraphs still gets the ten-space indent on the paragraph that
		// follows it.
		Assert.Contains("reads.\n\n" + indent + "After", text);

		for (int step = 0; step < 30; step++)
		{
			Scenes.Wheel(-1f);
		}
		Wait(10);
		float bottom = TextY();
		Assert.Null(Scenes.Shown("letter_scrollDown"));
		Assert.NotNull(Scenes.Shown("Letter_scrollUp"));
		for (int step = 0; step < 30; step++)
		{
			Scenes.Wheel(1f);
		}
		Wait(10);
		// Scrolling back as far as it goes rests the text at the top limit of 112, and the up
		// arrow is hidden there.
		Assert.Equal(60f + 52f, TextY());
		Assert.Null(Scenes.Shown("Letter_scrollUp"));
		Assert.NotNull(Scenes.Shown("letter_scrollDown"));
		// The bottom limit lies more than 100 units above the top one, so the wheel moves the text
		// through a real range.
		Assert.True(bottom < 112f - 100f);
	}
}
