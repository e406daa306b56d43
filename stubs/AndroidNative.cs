// Stand-in for the Android native plug-in: Singleton, the event dispatcher, billing, dialogs,
// messages, the share sheet and analytics. Billing answers unpaid; dialogs, messages, shares and
// analytics hits are printed, and the host answers the last dialog.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Singleton<T> where T : new() {
	public static T instance = new T ();
}

public class CEvent {
	public object data;
	public object dispatcher;

	public CEvent (object data, object dispatcher) {
		this.data = data;
		this.dispatcher = dispatcher;
	}
}

public class EventDispatcher {
	readonly Dictionary<string, List<Action<CEvent>>> listeners = new Dictionary<string, List<Action<CEvent>>> ();

	public void addEventListener (string eventName, Action<CEvent> handler) {
		if (!listeners.ContainsKey (eventName)) listeners[eventName] = new List<Action<CEvent>> ();
		listeners[eventName].Add (handler);
	}

	public void removeEventListener (string eventName, Action<CEvent> handler) {
		if (listeners.ContainsKey (eventName)) listeners[eventName].Remove (handler);
	}

	public void dispatch (string eventName, object data) {
		if (!listeners.ContainsKey (eventName)) return;
		foreach (Action<CEvent> handler in listeners[eventName].ToArray ()) handler (new CEvent (data, this));
	}
}

public class AndroidGoogleAnalytics {
	public void SendView (string title) { Host.Print ("analytics: view " + title); }
	public void StartTracking () { Host.Print ("analytics: tracking started"); }
}

public class GooglePurchaseTemplate {
	public string SKU;
}

public class BillingResult {
	public int response;
	public string message;
	public GooglePurchaseTemplate purchase;

	public BillingResult (int response, string message, GooglePurchaseTemplate purchase) {
		this.response = response;
		this.message = message;
		this.purchase = purchase;
	}

	public bool isSuccess { get { return response == 0; } }
}

// Setup and product details succeed; a purchase fails as not paid and a consume as not owned,
// unless a test's own call to pay has paid for the product.
public class AndroidInAppPurchaseManager : EventDispatcher {
	const int USER_CANCELED = 1;
	const int ITEM_NOT_OWNED = 8;
	readonly HashSet<string> paid = new HashSet<string> ();
	readonly HashSet<string> owned = new HashSet<string> ();

	// Tests only: the player pays for the product at the next purchase.
	public void pay (string sku) { paid.Add (sku); }

	public void loadStore () { dispatch ("on_billing_setup_finished", new BillingResult (0, "Setup successful.", null)); }

	public void retrieveProducDetails () { dispatch ("on_retrieve_produc_finished", new BillingResult (0, "Inventory refresh done.", null)); }

	public void purchase (string sku) {
		GooglePurchaseTemplate p = new GooglePurchaseTemplate { SKU = sku };
		if (paid.Remove (sku)) {
			owned.Add (sku);
			dispatch ("on_product_purchased", new BillingResult (0, "Success", p));
		} else {
			dispatch ("on_product_purchased", new BillingResult (USER_CANCELED, "Not paid", p));
		}
	}

	public void consume (string sku) {
		GooglePurchaseTemplate p = new GooglePurchaseTemplate { SKU = sku };
		if (owned.Remove (sku)) dispatch ("on_product_consumed", new BillingResult (0, "Success", p));
		else dispatch ("on_product_consumed", new BillingResult (ITEM_NOT_OWNED, "Item not owned", p));
	}
}

public enum AndroidDialogResult { YES, NO, CLOSED }

public class AndroidDialog : EventDispatcher {
	// Host's part: the dialog on screen, that the player answers.
	public static AndroidDialog last;

	public static AndroidDialog Create (string title, string message, string yes, string no) {
		Host.Print ("dialog: " + title + " | " + message + " | [" + yes + "] [" + no + "]");
		last = new AndroidDialog ();
		return last;
	}

	// Host's part: the player presses a button.
	public void answer (AndroidDialogResult result) { dispatch ("complete", (int)result); }
}

public class AndroidMessage {
	public static AndroidMessage Create (string title, string message) {
		Host.Print ("message: " + title + " | " + message);
		return new AndroidMessage ();
	}
}

public class AndroidSocialGate {
	public static void StartShareIntent (string caption, string message, Texture2D texture, string packageNamePattern) {
		Host.Print ("share: " + caption + " | " + message + " | image " + texture.width + "x" + texture.height + " | " + packageNamePattern);
	}
}
