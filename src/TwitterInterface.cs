/*
 * Tweets about the game, logging in first if needed, and reports login or post failures to one
 * caller-supplied handler. Tweet either shows the OAuth login dialog, with login handlers that
 * detach on either outcome, or goes straight to ComposeMessage. ComposeMessage attaches post
 * handlers and shows the native tweet composer when supported. Otherwise it opens an in-game input
 * dialog whose text is posted as a status update.
 */
using UnityEngine;
using UIDialogs;

public class TwitterInterface : AsynchronousInterface
{
	private static bool ms_initialised = false;
	
	public delegate void ErrorHandler (string error);
	
	private static ErrorHandler ms_errorHandler;
	
	public TwitterInterface()
	{
		TwitterAndroid.init("YOUR_TWITTER_CONSUMER_KEY", "YOUR_TWITTER_CONSUMER_SECRET");
	}
	
	override public void RemoveCallbacks()
	{
		// With the handler cleared, later failures still detach their events but report to no one.
		ms_errorHandler = null;
		TwitterManager.twitterLogin -= ComposeMessageAfterLogin;
		TwitterManager.twitterLoginFailed -= LoginFailed;
		TwitterManager.twitterPost -= PostedMessage;
		TwitterManager.twitterPostFailed -= PostMessageFailed;
	}
	
	public static void Tweet (ErrorHandler errorHandler)
	{
		// Replaces any earlier handler; only the latest caller hears about a login or post failure.
		ms_errorHandler = errorHandler;
		
		if (!TwitterAndroid.isLoggedIn())
		{
			// Handlers are attached before the dialog opens, so its result cannot be missed.
			TwitterManager.twitterLogin += ComposeMessageAfterLogin;
			TwitterManager.twitterLoginFailed += LoginFailed;
			TwitterAndroid.showOauthLoginDialog();
		}
		else
		{
			ComposeMessage();
		}
	}

	private static void LoginFailed (string error)
	{
		TwitterManager.twitterLogin -= ComposeMessageAfterLogin;
		TwitterManager.twitterLoginFailed -= LoginFailed;
		if (ms_errorHandler != null)
		{
			ms_errorHandler (error);
		}
	}
	
	private static void ComposeMessageAfterLogin ()
	{
		TwitterManager.twitterLogin -= ComposeMessageAfterLogin;
		TwitterManager.twitterLoginFailed -= LoginFailed;
		ComposeMessage();		
	}
	
	private static void ComposeMessage()
	{
		// Post handlers are removed on success, on failure and when the input dialog is aborted.
		TwitterManager.twitterPost += PostedMessage;
		TwitterManager.twitterPostFailed += PostMessageFailed;
		// Both checks must pass for the native composer; otherwise the player types the message in
		// the game's own input dialog.
		if (TwitterBinding.isTweetSheetSupported() && TwitterBinding.canUserTweet())
		{
			TwitterAndroid.showTweetComposer(TwitterAndroid.loggedInUsername() + " is playing Total War Battles.", string.Empty);
		}
		else
		{
			DialogDisplay.Instance().OpenInputDialog(InformationDialogType.SocialNetworkingInput, ComposeMessageAbort, ComposeMessagePost, "Compose message");
		}
	}

	private static void PostedMessage()
	{
		GameMetricsInterface.LogEvent("Posted to Twitter");
		TwitterManager.twitterPost -= PostedMessage;
		TwitterManager.twitterPostFailed -= PostMessageFailed;
	}
	
	private static void PostMessageFailed(string error)
	{
		TwitterManager.twitterPost -= PostedMessage;
		TwitterManager.twitterPostFailed -= PostMessageFailed;
		if (ms_errorHandler != null)
		{
			ms_errorHandler (error);
		}
	}
	
	private static void ComposeMessageAbort(string text)
	{
		TwitterManager.twitterPost -= PostedMessage;
		TwitterManager.twitterPostFailed -= PostMessageFailed;
	}

	private static void ComposeMessagePost(string text)
	{
		// Success or failure comes back through PostedMessage or PostMessageFailed, which
		// ComposeMessage attached.
		TwitterAndroid.postStatusUpdate(text);
	}
}
