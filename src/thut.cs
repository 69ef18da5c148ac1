/*
 * Moves an object between two detached waypoints, back and forth at 1.5 units per second; with
 * thutBoss it moves at 10, goes to pos1, then pos2, and then disables itself.
 */
using UnityEngine;

public class thut : MonoBehaviour
{
	public Transform pos1;
	public Transform pos2;
	public bool thutBoss;
	private Transform pos;
	private float speed;
	// Use this for initialization
	void Start()
	{
		pos = pos1;
		pos1.parent = null;
		pos2.parent = null;
		if (thutBoss)
			speed = 10;
		if (!thutBoss)
			speed = 1.5f;
	}

	// Update is called once per frame
	void Update()
	{
		transform.position = Vector3.MoveTowards (transform.position, pos.position, Time.deltaTime*speed);
		if (transform.position == pos1.position) {
			pos = pos2;
		}
		if (transform.position == pos2.position){
			if (!thutBoss)
				pos = pos1;
			if (thutBoss){
				pos = pos1;
				gameObject.GetComponent<thut> ().enabled = false;
			}
		}
	}
}
