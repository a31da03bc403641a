// Stand-in for the Twitter plug-in, a sign-in service: plain, it plays the sign-in dialog with the
// outcome chosen beforehand in LoginError, records what is posted, and has no native tweet sheet.
using System;
using System.Collections.Generic;

public static class TwitterAndroid
{
	/// <summary>
	/// The next login's outcome: null signs in, empty is a cancel, any other text fails with it.
	/// This machine has no network, so that is the outcome unless another is chosen.
	/// </summary>
	public static string LoginError = "No network connection";
	/// <summary>
	/// The name that signs in, and the signed-in user; null when signed out.
	/// </summary>
	public static string Username = "player";
	public static string LoggedInUser;
	public static readonly List<string> Posts = new List<string>();

	public static void init(string consumerKey, string consumerSecret)
	{
	}

	public static bool isLoggedIn()
	{
		return LoggedInUser != null;
	}

	public static string loggedInUsername()
	{
		return LoggedInUser;
	}

	public static void showOauthLoginDialog()
	{
		if (LoginError == null)
		{
			LoggedInUser = Username;
			TwitterManager.loginSucceeded();
		}
		else
		{
			TwitterManager.loginFailed(LoginError);
		}
	}

	public static void showTweetComposer(string status, string pathToImage)
	{
		postStatusUpdate(status);
	}

	public static void postStatusUpdate(string update)
	{
		if (LoggedInUser == null)
		{
			TwitterManager.postFailed("Not logged in");
			return;
		}
		Posts.Add(update);
		TwitterManager.posted();
	}
}

public static class TwitterBinding
{
	public static bool isTweetSheetSupported()
	{
		return false;
	}

	public static bool canUserTweet()
	{
		return TwitterAndroid.isLoggedIn();
	}
}

public static class TwitterManager
{
	public static event Action twitterLogin;
	public static event Action<string> twitterLoginFailed;
	public static event Action twitterPost;
	public static event Action<string> twitterPostFailed;

	public static void loginSucceeded()
	{
		if (twitterLogin != null)
		{
			twitterLogin();
		}
	}

	public static void loginFailed(string error)
	{
		if (twitterLoginFailed != null)
		{
			twitterLoginFailed(error);
		}
	}

	public static void posted()
	{
		if (twitterPost != null)
		{
			twitterPost();
		}
	}

	public static void postFailed(string error)
	{
		if (twitterPostFailed != null)
		{
			twitterPostFailed(error);
		}
	}
}
