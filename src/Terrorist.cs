/*
 * Checks whether a collider entering this object's trigger is tagged Enter.
 */
using UnityEngine;

public class Terrorist : MonoBehaviour
{
	void Start ()
	{
	}

	void OnTriggerEnter (Collider col)
	{
		if (col.gameObject.tag == "Enter") {

		}
	}
}
