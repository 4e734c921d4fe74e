// Stand-in for the game's Android activity, reached as UnityPlayer.currentActivity. It prints each call.
// "buy" stands in for the payment service: it answers unpaid, by sending messgaeFail to the active
// objects as the activity's UnitySendMessage would. Only a test's own call may set answerPaid.
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public static bool answerPaid;

		public void Call(string methodName, params object[] args)
		{
			Debug.Log("Android activity: " + methodName + "(" + string.Join(", ", args) + ")");
			if (methodName != "buy") return;
			string reply = answerPaid ? "messgae" : "messgaeFail";
			foreach (GameObject go in Host.All().Where(g => g.activeInHierarchy).ToList())
				foreach (MonoBehaviour b in go.m_Components.OfType<MonoBehaviour>().ToList())
					if (go.activeInHierarchy) b.Message(reply, new object[] { answerPaid ? "支付成功" : "支付失败" });
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }

		public T GetStatic<T>(string fieldName) where T : new() { return new T(); }
	}
}
