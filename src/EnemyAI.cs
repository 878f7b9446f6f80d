/*
 * Drives an enemy that walks along a path with its hoMove component, then stands, faces the player
 * and fires. Update reads hoMove's isStarted and isReached flags. The first turns on the walk
 * animation. The second starts a repeating shot sound and a once-per-second raycast, then disables
 * hoMove. A ray from rayPointOrigin along the enemy's forward axis that strikes the player's own
 * transform lowers HealthBar. Instance points at whichever enemy ran Start last.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyAI : MonoBehaviour
{
	public Animator EnemyAnim;
	public Transform Player;
	public Transform rayPointOrigin;
	public Transform muzzleflashpoint;
	public GameObject sparkeffect;
	public float force = 100;
	public GameObject bullet;
	public bool isdie;
	private float fireRate = 0.3f;
	public bool RayStart;
	public Slider HealthBar;
	float nextFire;
	public bool IsShot;
	[SerializeField]
	AudioClip AK47Shoot;
	[SerializeField]
	AudioSource ads;
	public static EnemyAI Instance;

	void Start ()
	{
		ads = GameObject.FindWithTag ("ForAudioSource").GetComponent<AudioSource> ();
		Instance = this; 
		IsShot = false;
		EnemyAnim = GetComponent<Animator> ();
		isdie = false;
		RayStart = false;
	}
		
	void Update ()
	{
		if (Player == null)
		{
			Player = GameObject.FindWithTag ("Player").transform;
		}
		if (Input.GetKeyDown (KeyCode.Space)) 
		{
			GetComponent<hoMove> ().enabled = true;
		}
		// Being shot turns movement on even if Space was never pressed.
		if (IsShot && !GetComponent<hoMove> ().enabled) 
		{
			GetComponent<hoMove> ().enabled = true;	
		}
		if (GetComponent<hoMove> ().isStarted == true) 
		{
			EnemyAnim.SetBool ("isWalk", true);
			GetComponent<hoMove> ().isStarted = false;
		}
		// Clearing isReached and disabling hoMove in the same frame stops the InvokeRepeating
		// calls from being stacked again on later frames.
		if (GetComponent<hoMove>().isReached == true && gameObject.activeSelf)
		{
			InvokeRepeating ("AK47ShootSound", 0.5f, 3f);
			EnemyAnim.SetBool ("isFiring", true);
			RayStart = true;
			InvokeRepeating ("EnemyRaycasting",1f,1f);
			GetComponent<hoMove> ().isReached = false;
			GetComponent<hoMove> ().enabled = false;
		}
		if (Time.time > nextFire) 
		{
			nextFire = Time.time + fireRate;
		}

		// A muzzle flash spawns every frame the Shot_Rifle state plays, skipped while time runs at
		// half speed or slower.
		if (EnemyAnim.GetCurrentAnimatorStateInfo (0).IsName ("Shot_Rifle") && Time.timeScale > 0.5f) 
		{
			GameObject flashparticle = Instantiate (sparkeffect, muzzleflashpoint.transform.position, muzzleflashpoint.transform.rotation);
			Destroy (flashparticle, 0.003f);
		} 
		if (RayStart) 
		{
			transform.LookAt (Player);
		}
	}
	void AK47ShootSound()
	{
		ads.PlayOneShot (AK47Shoot, 1f);
	}
	void EnemyRaycasting ()
	{
		if (!isdie) 
		{ 
			RaycastHit hit;
			Vector3 fwd = transform.TransformDirection (Vector3.forward);
			if (rayPointOrigin != null && Physics.Raycast (rayPointOrigin.transform.position, fwd, out hit) && hit.collider.transform == Player) 
			{
				// Each ray that hits the player takes 0.005 off the player's health bar, at most
				// once per second.
				HealthBar.value -= 0.005f;
			}
		}

	}
		
}
