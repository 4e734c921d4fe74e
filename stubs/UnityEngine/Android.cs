// Stand-in for the game's Android activity, reached as UnityPlayer.currentActivity. It prints each call.
// "buy" stands in for the payment service: it answers unpaid, by sending messgaeFail as the activity's
// UnitySendMessage would, to the one object named "control" (the object each scene's payment handlers
// are on). Only a test's own call may set answerPaid.

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public static bool answerPaid;
		// The last call, e.g. "buy(4#0)", for the host to read.
		public static string lastCall;

		public void Call(string methodName, params object[] args)
		{
			lastCall = methodName + "(" + string.Join(", ", args) + ")";
			Debug.Log("Android activity: " + lastCall);
			if (methodName != "buy") return;
			GameObject control = GameObject.Find("control");
			if (control != null) control.SendMessage(answerPaid ? "messgae" : "messgaeFail", answerPaid ? "支付成功" : "支付失败");
			else Debug.Log("UnitySendMessage: no object named control");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }

		public T GetStatic<T>(string fieldName) where T : new() { return new T(); }
	}
}
