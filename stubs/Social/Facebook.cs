// Stand-in for the Facebook plug-in, a sign-in service: plain, it plays the sign-in dialog with the
// outcome chosen beforehand in LoginError, and records what is posted.
using System;
using System.Collections.Generic;

public static class FacebookAndroid
{
	/// <summary>
	/// The next login's outcome: null signs in, empty is a cancel, any other text fails with it.
	/// This machine has no network, so that is the outcome unless another is chosen.
	/// </summary>
	public static string LoginError = "No network connection";
	/// <summary>
	/// The session's token; null when signed out.
	/// </summary>
	public static string AccessToken;
	public static string[] RequestedPermissions;
	public static readonly List<string> Posts = new List<string>();

	public static void init(string appId)
	{
	}

	public static string getAccessToken()
	{
		return AccessToken;
	}

	public static void extendAccessToken()
	{
	}

	public static bool isSessionValid()
	{
		return AccessToken != null;
	}

	public static void login()
	{
		if (LoginError == null)
		{
			AccessToken = Guid.NewGuid().ToString();
			FacebookManager.loginSucceeded();
		}
		else
		{
			FacebookManager.loginFailed(LoginError);
		}
	}

	public static void loginWithRequestedPermissions(string[] permissions)
	{
		RequestedPermissions = permissions;
		login();
	}

	public static void showPostMessageDialogWithOptions(string link, string linkName, string linkToImage, string caption)
	{
		if (AccessToken == null)
		{
			FacebookManager.dialogFailed("Not logged in");
			return;
		}
		Posts.Add(linkName + " " + link);
		FacebookManager.dialogCompleted();
	}
}

public static class FacebookManager
{
	public static event Action loginSucceededEvent;
	public static event Action<string> loginFailedEvent;
	public static event Action dialogCompletedEvent;
	public static event Action<string> dialogCompletedWithUrlEvent;
	public static event Action dialogDidNotCompleteEvent;
	public static event Action<string> dialogFailedEvent;

	public static void loginSucceeded()
	{
		if (loginSucceededEvent != null)
		{
			loginSucceededEvent();
		}
	}

	public static void loginFailed(string error)
	{
		if (loginFailedEvent != null)
		{
			loginFailedEvent(error);
		}
	}

	public static void dialogCompleted()
	{
		if (dialogCompletedEvent != null)
		{
			dialogCompletedEvent();
		}
	}

	public static void dialogFailed(string error)
	{
		if (dialogFailedEvent != null)
		{
			dialogFailedEvent(error);
		}
	}
}
