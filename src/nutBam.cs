/*
 * Moves an object that a Player, stone or enemy keeps active while inside its trigger: each enter
 * or stay callback nudges it toward pos2, and exit nudges it back toward pos1. While active, Rope
 * slides toward RopePos2 when there is no Gun, Laze spins 3 degrees a frame, and with a Gun
 * RopePos2 snaps onto RopePos1. While inactive, Rope returns toward RopePos1 and RopePos2 snaps to
 * pos.
 */
using UnityEngine;

public class nutBam : MonoBehaviour
{
	public Transform pos1;
	public Transform pos2;
	public Transform RopePos1;
	public Transform RopePos2;
	public GameObject Rope;
	public GameObject Laze;
	public GameObject Gun;
	private bool move;
	private bool move1;
	public Transform pos;
	// Use this for initialization
	void Start()
	{
		// Detached so the waypoints stay fixed in the world while this object and its parts move.
		pos1.parent = null;
		pos2.parent = null;
		RopePos1.parent = null;
		RopePos2.parent = null;
		move = false;
		move1 = false;

	}

	// Update is called once per frame
	void Update()
	{
		// move tracks the Player and move1 tracks stone or enemy, so either one keeps the active
		// state.
		if (!move && !move1) {

			if(Gun==null)Rope.transform.position = Vector3.MoveTowards (Rope.transform.position, RopePos1.position, Time.deltaTime);
			if(Laze!=null)Laze.transform.Rotate (0, 0, 0);
			// A MoveTowards step of 1000 puts RopePos2 straight onto pos in one frame.
			if (Gun != null)RopePos2.position = Vector3.MoveTowards(RopePos2.position,pos.position,1000);
		}
		if (move || move1) {
			if(Gun==null)Rope.transform.position = Vector3.MoveTowards (Rope.transform.position, RopePos2.position, Time.deltaTime);
			if(Laze!=null)Laze.transform.Rotate (0, 0, -3);
			if (Gun != null)RopePos2.position = Vector3.MoveTowards(RopePos2.position,RopePos1.position,1000);
		}
	}
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.tag == "Player") {
			// Each callback moves one Time.deltaTime step toward pos2, so staying inside keeps
			// pushing it there.
			transform.position = Vector3.MoveTowards (transform.position, pos2.position, Time.deltaTime);
			move = true;
		}
		if (other.gameObject.tag == "stone") {
			transform.position = Vector3.MoveTowards (transform.position, pos2.position, Time.deltaTime);
			move1 = true;
		}
		if (other.gameObject.tag == "enemy") {
			transform.position = Vector3.MoveTowards (transform.position, pos2.position, Time.deltaTime);
			move1 = true;
		}
	}
	void OnTriggerStay2D(Collider2D other)
	{
		if (other.gameObject.tag == "Player") {
			transform.position = Vector3.MoveTowards (transform.position, pos2.position, Time.deltaTime);
			move = true;
		}
		if (other.gameObject.tag == "stone") {
			transform.position = Vector3.MoveTowards (transform.position, pos2.position, Time.deltaTime);
			move1 = true;
		}
		if (other.gameObject.tag == "enemy") {
			transform.position = Vector3.MoveTowards (transform.position, pos2.position, Time.deltaTime);
			move1 = true;
		}
	}
	void OnTriggerExit2D(Collider2D other)
	{
		if (other.gameObject.tag == "Player") {
			transform.position = Vector3.MoveTowards (transform.position, pos1.position, Time.deltaTime);
			move = false;
		}
		if (other.gameObject.tag == "stone") {
			transform.position = Vector3.MoveTowards (transform.position, pos1.position, Time.deltaTime);
			move1 = false;
		}
		if (other.gameObject.tag == "enemy") {
			transform.position = Vector3.MoveTowards (transform.position, pos1.position, Time.deltaTime);
			move1 = false;
		}
	}

}
