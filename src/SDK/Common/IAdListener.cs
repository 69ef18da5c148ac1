/*
 * Callbacks for an ad loading, failing with an error, or being dismissed.
 */
namespace SDK.Common
{
	internal interface IAdListener
	{
		void onLoaded(string param);
		void onError(string param, string error);
		void onDismissed(string param);
	}
}
