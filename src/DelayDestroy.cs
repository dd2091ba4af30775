using UnityEngine;

public class DelayDestroy : MonoBehaviour {

	public float delayTime = 2.0f;

	// Use this for initialization
	void Start () {
		// Destroy with a delay schedules removal; the object stays live for delayTime seconds
		// after Start.
		Destroy (gameObject, delayTime);
	}
}
