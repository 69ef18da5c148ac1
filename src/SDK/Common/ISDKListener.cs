/*
 * Callbacks for an SDK finishing with an int and a string, or failing.
 */
namespace SDK.Common
{
	internal interface ISDKListener
	{
		void onFinish(int intfinish, string str);
		void onError(string str);
	}
}
