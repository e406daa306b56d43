// Stand-in for the iTween tweening library: MoveTo moves an object to "position" (local when
// "isLocal") over "time" with the ease, through a component that it adds to the object.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeOutCubic }

	Vector3 from;
	Vector3 to;
	bool isLocal;
	float time;
	float elapsed;
	EaseType ease;

	public static Hashtable Hash (params object[] args) {
		Hashtable table = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	// A new move replaces the one that the object is running; the same move again lets it go on.
	public static void MoveTo (GameObject target, Hashtable args) {
		bool isLocal = args.ContainsKey ("isLocal") && (bool)args["isLocal"];
		Vector3 to = (Vector3)args["position"];
		foreach (iTween old in target.GetComponents<iTween> ()) {
			if (old.enabled && old.isLocal == isLocal && (old.to - to).sqrMagnitude < 1e-8f) return;
			old.enabled = false;
			Destroy (old);
		}
		iTween tween = target.AddComponent<iTween> ();
		tween.isLocal = isLocal;
		tween.to = to;
		tween.time = args.ContainsKey ("time") ? Convert.ToSingle (args["time"]) : 1;
		tween.ease = args.ContainsKey ("easeType") ? (EaseType)args["easeType"] : EaseType.linear;
		tween.from = tween.isLocal ? target.transform.localPosition : target.transform.position;
	}

	void Update () {
		elapsed += Time.deltaTime;
		float k = time <= 0 ? 1 : Mathf.Clamp01 (elapsed / time);
		float e = ease == EaseType.easeOutCubic ? 1 - (1 - k) * (1 - k) * (1 - k) : k;
		Vector3 p = from + (to - from) * e;
		if (isLocal) transform.localPosition = p;
		else transform.position = p;
		if (k >= 1) {
			enabled = false;
			Destroy (this);
		}
	}
}
