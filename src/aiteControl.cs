/*
 * Sets the shock trigger on this object's Animator when playerAnsOKMove is called.
 */
using UnityEngine;

public class aiteControl : MonoBehaviour {

	Transform player;
	Animator animator;

	public void playerAnsOKMove()
	{
		animator.SetTrigger ("isShock");
	}
	public void playerAnsNGMove()
	{

	}
	void Awake()
	{
		animator = GetComponent<Animator> ();
	}
}
