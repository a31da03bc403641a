/*
 * Sets up a mobile scene with fake social-network clients and checks posting to Facebook and
 * Twitter. Login comes first, then the post, and a failure reaches the player either as a dialog
 * or as the tweet error callback. Once a flow ends, its login and post handlers are detached, so
 * late events have no effect. Output is captured from the console.
 */
using System;
using System.IO;
using UIDialogs;
using UnityEngine;
using Xunit;

public class SocialTests
{
	/// <summary>
	/// Resets the login error, token, logged-in user and posts on both fakes, and removes handlers
	/// left by earlier tests, so each test starts logged out.
	/// </summary>
	static DialogDisplay Scene(string loginError)
	{
		Scenes.Tuning(RunMode.Mobile);
		new GameObject("Level").AddComponent<LevelBase>();
		Frame.Run(Scenes.FrameTime);
		FacebookAndroid.LoginError = TwitterAndroid.LoginError = loginError;
		FacebookAndroid.AccessToken = TwitterAndroid.LoggedInUser = null;
		FacebookAndroid.Posts.Clear();
		TwitterAndroid.Posts.Clear();
		new FaceBookInterface().RemoveCallbacks();
		new TwitterInterface().RemoveCallbacks();
		return DialogDisplay.Instance();
	}

	static string Log(Action action)
	{
		// Console.Out is swapped for a StringWriter while the action runs, then restored, so only
		// what the action writes is returned.
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		action();
		Console.SetOut(console);
		return log.ToString();
	}

	[Fact]
	public void PostToWallLogsInThenPosts()
	{
		Scene(null);
		Assert.Contains("Posted to Facebook", Log(FaceBookInterface.PostToWall));
		// Posting to the wall asks for exactly these two permissions while logging in.
		Assert.Equal(new[] { "publish_stream", "read_stream" }, FacebookAndroid.RequestedPermissions);
		Assert.Single(FacebookAndroid.Posts);
	}

	[Fact]
	public void TweetLogsInThenPostsTheTypedText()
	{
		DialogDisplay dialog = Scene(null);
		TwitterInterface.Tweet(error => Assert.Fail(error));
		Assert.StartsWith("Post a message", dialog.Message);
		Scenes.Type("Hi there");
		Assert.Contains("Posted to Twitter", Log(() => Scenes.Click(dialog.OkButtonRect)));
		Assert.Equal(new[] { "Hi there" }, TwitterAndroid.Posts);
		Assert.Null(dialog.Message);
	}

	[Fact]
	public void FailuresReportAndDetachTheirHandlers()
	{
		DialogDisplay dialog = Scene(string.Empty);
		string twitterError = null;
		FaceBookInterface.PostToWall();
		TwitterInterface.Tweet(error => twitterError = error);
		Assert.Null(dialog.Message);
		// An empty login error shows no dialog, and the tweet callback receives it as it stands.
		Assert.Equal(string.Empty, twitterError);

		FacebookAndroid.LoginError = TwitterAndroid.LoginError = "No network connection";
		FaceBookInterface.PostToWall();
		TwitterInterface.Tweet(error => twitterError = error);
		// A non-empty error brings up the generic dialog, while the tweet callback still receives
		// the raw text.
		Assert.Equal("Could not reach the social network.", dialog.Message);
		Assert.Equal("No network connection", twitterError);
		FacebookManager.loginSucceeded();
		TwitterManager.loginSucceeded();
		// A success that comes after the failure posts nothing, because the failure already
		// detached the handlers.
		Assert.Empty(FacebookAndroid.Posts);
		Assert.Equal("Could not reach the social network.", dialog.Message);

		Scenes.Click(dialog.OkButtonRect);
		TwitterAndroid.LoggedInUser = "player";
		TwitterInterface.Tweet(error => twitterError = error);
		Scenes.Click(dialog.CancelButtonRect);
		Assert.Null(dialog.Message);
		TwitterAndroid.LoggedInUser = null;
		TwitterAndroid.postStatusUpdate("late");
		// Cancelling the tweet dialog detaches the post handler, so a later posted event writes
		// nothing.
		Assert.Equal(string.Empty, Log(TwitterManager.posted));

		TwitterAndroid.LoggedInUser = "player";
		TwitterInterface.Tweet(error => twitterError = error);
		new TwitterInterface().RemoveCallbacks();
		Assert.Equal(string.Empty, Log(TwitterManager.posted));
		TwitterManager.loginFailed("late");
		// RemoveCallbacks also detaches the error callback, so the late failure leaves the earlier
		// error in place.
		Assert.Equal("No network connection", twitterError);
	}
}
