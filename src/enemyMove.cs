/*
 * Patrols an enemy between two detached waypoints, rotating it by x degrees a frame and mirroring
 * it at each end. A boom enemy drifts toward the player once within 5 units horizontally and
 * destroys itself 6 + 2.5 seconds later. A player landing on it from above kills it, and touching
 * its trigger kills the player through the static ControllerPlayer2.Die flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class enemyMove : MonoBehaviour
{
	public AudioSource audioDie;
	public Transform pos1;
	public Transform pos2;
	public float speed;
	private Transform pos;
	private bool faceRight;
	private Animator anim;
	public int x;
	public bool boom;
	public GameObject player;
	private bool homing;
	private bool bombStarted;
	// Use this for initialization
	void Start()
	{
		faceRight = false;
		pos = pos1;
		// Detached so the waypoints stay fixed while the enemy moves.
		pos1.parent = null;
		pos2.parent = null;
		anim = GetComponent<Animator> ();
		homing = false;
	}

	// Update is called once per frame
	void Update()
	{
		// Other enemies always patrol; boom ones only while the player is 5 or more units away in
		// x.
		if (!boom || ((boom)&&Mathf.Abs(player.transform.position.x-this.transform.position.x)>=5)) {
			transform.position = Vector3.MoveTowards (transform.position, pos.position, Time.deltaTime * speed);
			transform.Rotate (0, 0, -x);
			// Exact equality works because MoveTowards lands exactly on the target once it is
			// within a step.
			if (transform.position == pos1.position) {
				pos = pos2;
				transform.Rotate (0, 0, x);
				flip ();
			}
			if (transform.position == pos2.position) {
				pos = pos1;
				transform.Rotate (0, 0, -x);
				flip ();
			}
		}

		if (boom) {
			if (Mathf.Abs (player.transform.position.x - this.transform.position.x) < 5f) {
				// Homes at 1 unit per second, not at speed, and homing stays latched once set.
				transform.position = Vector3.MoveTowards (transform.position, player.transform.position, Time.deltaTime);
				homing = true;
				
			}
		}

		// bombStarted latches so the bomb coroutine starts once.
		if (homing && !bombStarted) {
			bombStarted = true;
			StartCoroutine (bom ());
		}
	}

	void flip()
	{
		faceRight = !faceRight;
		Vector3 Scale= transform.localScale;
		Scale.x = Scale.x * -1;
		transform.localScale = Scale;
	}

	void OnCollisionEnter2D(Collision2D other)
	{ 
		if (other.gameObject.tag == "Player") {
			// The player's center more than 0.3 above the first contact counts as a stomp; a boom
			// enemy lingers 2.5 s, others 0.5 s.
			if (other.transform.position.y > other.contacts[0].point.y+0.3f) {
				anim.enabled = true;
				if (boom == true) {
					audioDie.Play ();
					Destroy (this.gameObject, 2.5f);
				}
				if (boom == false) {
					audioDie.Play ();
					Destroy (this.gameObject, 0.5f);
				}
			}
		}
	}
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.tag == "Player") {
			ControllerPlayer2.Die = true;
		}
	}
	IEnumerator bom()
	{
		yield return new WaitForSeconds (6);
		anim.enabled = true;
		Destroy (this.gameObject, 2.5f);
	}
}
