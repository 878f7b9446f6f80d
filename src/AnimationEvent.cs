/*
 * Shows the serialized text object when its public Enable method is called.
 */
using UnityEngine;

public class AnimationEvent : MonoBehaviour
{
	[SerializeField]
	private GameObject text;
    // Use this for initialization
    void Start()
    {

    }


    public void Enable()
    {
        text.SetActive(true);
    }
}
