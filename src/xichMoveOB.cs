/*
 * Pushes any object touching this collider along X by x units per second, using smoothed frame
 * time, on first contact and each frame contact lasts.
 */
using UnityEngine;

public class xichMoveOB : MonoBehaviour 
{
	/// <summary>
	/// Signed speed; a negative value pushes left.
	/// </summary>
	public int x;


	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{

	}


	void OnCollisionEnter2D (Collision2D other)
	{
		other.gameObject.transform.position += new Vector3(x *Time.smoothDeltaTime, 0, 0);


	}


	void OnCollisionStay2D(Collision2D other)
	{
		other.gameObject.transform.position += new Vector3(x *Time.smoothDeltaTime, 0, 0);
	}

}
