/*
 * Flies this object from its starting local position along a curved path through two fixed points
 * over 0.6 seconds with HOTween, then destroys it a second after it arrives.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

public class SoulEffect : MonoBehaviour {
	Transform tr;
	Vector3 startPos;
	public float posX;

	void Start () {
		tr = transform;
		startPos = tr.localPosition;
		DoSkillEffect ();
	}

	void OnDoneEffect () {
		Destroy (gameObject,1.0f);
					
	}
	
	public void DoSkillEffect () {
		Vector3[] path = new Vector3[] { startPos, 
			new Vector3 (-0.2f, 0.7f, startPos.z), 
			new Vector3 (4f, 0.6f, startPos.z) }; 

		// Resets to the start point so the flight always begins from the same place.
		tr.localPosition = startPos;

		HOTween.To (tr, 0.6f, new TweenParms ().Prop ("localPosition", 
			new PlugVector3Path (path, EaseType.Linear, true, PathType.Curved))
			.OnComplete (OnDoneEffect));
	}
}
