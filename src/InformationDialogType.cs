/*
 * Dialog kinds whose names are looked up as localized string ids.
 */
namespace UIDialogs
{
	public enum InformationDialogType { SocialNetworkingError, SocialNetworkingInput }
}
