/*
 * Makes this object a civilian whose first hit stops its hoMove movement, plays its death
 * animation, spawns blood if the preference allows, fails the level and destroys the object three
 * seconds later.
 */
using UnityEngine;

public class CivillianHit : MonoBehaviour {

    private Animation anim;
    private bool isdead;

    [SerializeField]
    private GameObject blood;
    private Rigidbody rb;
    private CapsuleCollider cac;

	// Use this for initialization
	void Start () 
    {
        anim = GetComponent<Animation>();
        // The added Rigidbody is kinematic with gravity off, so physics never moves the civilian.
        rb = gameObject.AddComponent<Rigidbody>();
        cac = GetComponent<CapsuleCollider>();
        gameObject.tag = "Civillian";
        rb.useGravity = false;
        rb.isKinematic = true;
        cac.radius = 0.35f;
	}

    public void OnHit(RaycastHit hit)
    {
        // isdead makes any later hit do nothing during the three seconds before the object is
        // destroyed.
        if(!isdead)
        {
            gameObject.GetComponent<hoMove>().Stop();
            anim.Play("death01");
            if(PlayerPrefs.GetInt("Blood",0) == 1)
            {
                GameObject tempblood = Instantiate(blood, hit.point, Quaternion.identity);
                Destroy(tempblood, 2.5f);
            }
            GameManager.islevelfailed = true;
            Destroy(gameObject, 3f);
            isdead = true;
        }
    }

}
