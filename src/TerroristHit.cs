/*
 * Handles a raycast hit on a terrorist, acting on the first call only. That call adds one to
 * GameManager's win count and flags a headshot. It then triggers the death animation, hides the
 * enter object if set, and destroys the animated object after 1.1 seconds.
 */
using UnityEngine;

public class TerroristHit : MonoBehaviour
{
	[SerializeField]
	Animation anim;
	[SerializeField]
	string deathanim = "death";
	[SerializeField]
	Animator EnemyAnim;
	bool isdead;
	[SerializeField]
	GameObject enter;

	void Start ()
	{
		isdead = false;
	}

	//Call on hit
	public void OnHit (RaycastHit hit)
	{
		if (!isdead) 
		{
			GameManager.GameWinInt++;

			GameManager.IsHeadShot = true;
			EnemyAnim.SetTrigger("isDead");
			if( enter != null)
			{
				enter.SetActive (false);
			}
			Destroy (EnemyAnim.gameObject, 1.1f);
			isdead = true;
		}
	}
}
