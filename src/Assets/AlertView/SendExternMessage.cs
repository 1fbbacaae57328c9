using System.Runtime.InteropServices;

namespace Assets.AlertView {
	using UnityEngine;
	
	public class SendExternMessage : MonoBehaviour {

		public static void ShowAlert(string title, string message, string strOk, string strCancel) {
#if UNITY_IPHONE && !UNITY_EDITOR
			ShowAlert_(title, message, strOk, strCancel);
#endif
		}

#if UNITY_IPHONE && !UNITY_EDITOR
		[DllImport("__Internal")]
		private static extern void ShowAlert_(string title, string message, string strOk, string strCancel);
#endif
	}
}
