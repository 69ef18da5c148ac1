/*
 * Unparents the four marker transforms so they stay put, then slides Rope toward RopePos2 while
 * move is set and toward RopePos1 otherwise, at one unit per second. A Player collision sets move;
 * a Player leaving while parented to this object clears it.
 */
using UnityEngine;

public class xichDuMove : MonoBehaviour 
{
	public Transform pos1;
	public Transform pos2;
	public Transform RopePos1;
	public Transform RopePos2;
	public GameObject Rope;

	bool move;

	void Start()
	{
		pos1.parent = null;
		pos2.parent = null;
		RopePos1.parent = null;
		RopePos2.parent = null;
	}

	void Update()
	{
		if (move == false) 
		{
			Rope.transform.position = Vector3.MoveTowards (Rope.transform.position, RopePos1.position, Time.deltaTime);
		}

		if (move == true) 
		{
			Rope.transform.position = Vector3.MoveTowards(Rope.transform.position, RopePos2.position, Time.deltaTime);
		}

	}




	void OnCollisionEnter2D (Collision2D other)
	{
		if (other.gameObject.tag == "Player") 
		{
			// Moves this object only once per contact, by at most one frame's step toward pos2.
			transform.position = Vector3.MoveTowards (transform.position, pos2.position, Time.deltaTime);
			move = true;
		}
	}

	void OnCollisionExit2D(Collision2D other)
	{
		if(other.gameObject.tag == "Player" && gameObject.transform == other.transform.parent)
		{
			transform.position = Vector3.MoveTowards(transform.position, pos1.position, Time.deltaTime);
			move = false;
		}
	}


}
