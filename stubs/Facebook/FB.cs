// Stands in for the Facebook SDK (Facebook.Unity): init succeeds, shares post, login answers cancelled.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity {
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public enum ShareDialogMode {
		NATIVE
	}

	public static class FB {
		public static bool IsInitialized { get; private set; }

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity, string authResponse) {
			IsInitialized = true;
			if (onInitComplete != null) {
				onInitComplete();
			}
		}

		public static void ActivateApp() {
			Debug.Log("Facebook: app activated");
		}

		public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback) {
			Result result = new Result();
			if (IsInitialized) {
				// Nothing is posted here; the Facebook SDK opens a share dialog.
				Debug.Log("Facebook: posted \"" + contentTitle + "\" " + contentURL);
			} else {
				result.Error = "Facebook is not initialized";
			}
			if (callback != null) {
				callback(result);
			}
		}

		/// <summary>There is no Facebook account here: the login answers cancelled.</summary>
		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback) {
			// Login here always answers cancelled; the Facebook SDK opens a login dialog.
			Debug.Log("Facebook: login cancelled");
			if (callback != null) {
				callback(new Result { Cancelled = true });
			}
		}

		public static class Mobile {
			public static ShareDialogMode ShareDialogMode { get; set; }
		}
	}
}
