/*
 * Start finds the object tagged Blindflash. Flash triggers that object's animation, spawns an
 * effect that is removed after 2.3 seconds, and destroys this object after 2.5 seconds.
 */
using UnityEngine;

public class Flashbomb : MonoBehaviour
{
	public GameObject blindflash;
	
	public Animator blindflashAnimator;

	public GameObject flashbombEffectPrefab;

	public Transform flashbombEffectPosition;

	void Start()
	{
		blindflash         = GameObject.FindGameObjectWithTag("Blindflash").gameObject;
		blindflashAnimator = blindflash.GetComponent<Animator>();
	}
	
	public void Flash()
	{
		blindflashAnimator.SetTrigger("Flash");
		GameObject flashbombEffect = Instantiate(flashbombEffectPrefab, flashbombEffectPosition.position, Quaternion.identity);
		Destroy(flashbombEffect, 2.3f);
		Destroy(this.gameObject, 2.5f);
	}
}
