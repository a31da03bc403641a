/*
 * Posts a fixed message to the player's Facebook wall through static event handlers that stay
 * attached only for the step in progress. PostToWall logs in when needed, asking for publish and
 * read permissions if there is no access token, and otherwise opens the post dialog directly.
 * Login handlers detach themselves on either outcome, then lead to ShowDialog or to an error
 * dialog. Dialog handlers detach through RemoveDialogEvents on any of the four dialog outcomes.
 */
using UnityEngine;
using UIDialogs;

public class FaceBookInterface : AsynchronousInterface
{
	public FaceBookInterface()
	{
		FacebookAndroid.init("YOUR_FACEBOOK_APP_ID");
	}
	
	override public void RemoveCallbacks()
	{
		// Removing a handler that is not attached has no effect, so this may run at any stage of
		// the login or dialog flow.
		FacebookManager.loginSucceededEvent -= LoginSucceeded;
		FacebookManager.loginFailedEvent -= LoginFailed;
		FacebookManager.dialogCompletedEvent -= UserCompletedPosting;
		FacebookManager.dialogCompletedWithUrlEvent -= UserCompletedPostingWithURL;
		FacebookManager.dialogDidNotCompleteEvent -= UserDidNotCompletePosting;
		FacebookManager.dialogFailedEvent -= UserFailedPosting;
	}
	
	public static void PostToWall()
	{
		// Check if we have a valid session
		if (!string.IsNullOrEmpty (FacebookAndroid.getAccessToken()))
		{
			// Validity is checked only after the token is extended; a session that is still
			// invalid then starts a fresh login.
			FacebookAndroid.extendAccessToken();
			if (!FacebookAndroid.isSessionValid()) {
				// Login, and display the dialog once we have logged in
				FacebookManager.loginSucceededEvent += LoginSucceeded;
				FacebookManager.loginFailedEvent += LoginFailed;
				FacebookAndroid.login();
			} else {
				// Show dialog as we already have a valid facebook session
				ShowDialog();
			}
		}
		else
		{
			// Not logged in, so ask write permissions up front
			string[] list = new string[]{"publish_stream", "read_stream"};
			FacebookManager.loginSucceededEvent += LoginSucceeded;
			FacebookManager.loginFailedEvent += LoginFailed;
			FacebookAndroid.loginWithRequestedPermissions(list);
		}
	}

	private static void LoginFailed(string error)
	{
		FacebookManager.loginSucceededEvent -= LoginSucceeded;
		FacebookManager.loginFailedEvent -= LoginFailed;
		// An empty error string is treated as the user cancelling, so no error dialog opens.
		if (error.Length > 0)
		{
			DialogDisplay.Instance().OpenDialog(InformationDialogType.SocialNetworkingError);
		}
		else
		{
			// Do nothing - User cancelled login
		}
	}
	
	private static void LoginSucceeded()
	{
		FacebookManager.loginSucceededEvent -= LoginSucceeded;
		FacebookManager.loginFailedEvent -= LoginFailed;
		ShowDialog();
	}

	private static void ShowDialog()
	{
		// Attached just before the dialog opens, so each outcome can be caught and cleaned up.
		FacebookManager.dialogCompletedEvent += UserCompletedPosting;
		FacebookManager.dialogCompletedWithUrlEvent += UserCompletedPostingWithURL;
		FacebookManager.dialogDidNotCompleteEvent += UserDidNotCompletePosting;
		FacebookManager.dialogFailedEvent += UserFailedPosting;
		FacebookAndroid.showPostMessageDialogWithOptions("http://www.game.example/battles/shogun", "Total War Battles Shogun", "http://cdn.game.example/weblinks/TWB/icon_117.png", string.Empty);
	}
	
	private static void UserCompletedPosting()
	{
		GameMetricsInterface.LogEvent("Posted to Facebook");
		RemoveDialogEvents();
	}
	
	private static void UserCompletedPostingWithURL(string url)
	{
		// Both completion events log the same metric; the URL is not used.
		GameMetricsInterface.LogEvent("Posted to Facebook");
		RemoveDialogEvents();
	}
	
	private static void UserDidNotCompletePosting()
	{
		RemoveDialogEvents();
	}

	private static void UserFailedPosting(string error)
	{
		RemoveDialogEvents();
	}

	private static void RemoveDialogEvents()
	{
		FacebookManager.dialogCompletedEvent -= UserCompletedPosting;
		FacebookManager.dialogCompletedWithUrlEvent -= UserCompletedPostingWithURL;
		FacebookManager.dialogDidNotCompleteEvent -= UserDidNotCompletePosting;
		FacebookManager.dialogFailedEvent -= UserFailedPosting;
	}
}
