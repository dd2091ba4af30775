// Stand-in for iTween, a small working replacement with the calls that the game makes: ScaleTo
// scales the target's localScale x and y to the values given over the time given, frame by frame,
// then sends oncomplete to oncompletetarget. A new ScaleTo replaces the one running on that object.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	Vector3 from;
	float x;
	float y;
	float time;
	float elapsed;
	string oncomplete;
	GameObject oncompletetarget;
	bool running;

	public static Hashtable Hash(params object[] args) {
		Hashtable hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) {
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void ScaleTo(GameObject target, Hashtable args) {
		iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		tween.from = target.transform.localScale;
		tween.x = Convert.ToSingle(args["x"]);
		tween.y = Convert.ToSingle(args["y"]);
		tween.time = Convert.ToSingle(args["time"]);
		tween.oncomplete = (string)args["oncomplete"];
		tween.oncompletetarget = (GameObject)args["oncompletetarget"];
		tween.elapsed = 0f;
		tween.running = true;
	}

	void Update() {
		if (!running) {
			return;
		}
		elapsed += Time.deltaTime;
		float t = Math.Min(elapsed / time, 1f);
		transform.localScale = new Vector3(from.x + (x - from.x) * t, from.y + (y - from.y) * t, from.z);
		if (t >= 1f) {
			running = false;
			if (oncomplete != null) {
				oncompletetarget.SendMessage(oncomplete);
			}
		}
	}
}
