using UnityEngine;

public class enemyControl : MonoBehaviour {

	Animator animator;
	AudioSource sound;


	// Use this for initialization
	void Awake () {
		animator = gameObject.GetComponent<Animator> ();
		sound = GetComponent<AudioSource>();
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void playerAnsOKMove(float value)
	{
		animator.SetTrigger ("isShock");
	}
	public void playerAnsNGMove()
	{
		// isHappy and isShock must exist as triggers on the enemy Animator.
		animator.SetTrigger ("isHappy");
		sound.Play();
	}
}
