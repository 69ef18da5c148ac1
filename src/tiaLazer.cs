/*
 * Each frame, swings the gun object back and forth about Z between angle1 and angle2, then casts a
 * 2D ray from pos1 toward pos2 and draws a two-point line to whatever it hits. Hits tagged Ground,
 * Respawn or stone show the laze object at the hit point, and a Player hit sets
 * ControllerPlayer2.Die. A miss or a "star" hit draws the line to pos2 and hides laze.
 */
using UnityEngine;


public class tiaLazer : MonoBehaviour {


	LineRenderer lr;
	public GameObject gun;
	Vector2 huongChieu;
	public Transform pos1;
	public Transform pos2;
	public GameObject laze;
	public int angle1;
	public int angle2;
	/// <summary>
	/// Z angle the gun is currently turning toward; Start sets it to angle1 and Update flips it at
	/// each end.
	/// </summary>
	int z;


	void Start()
	{
		lr = GetComponent<LineRenderer> ();
		z = angle1;
	}
	

	void Update () 
	{

		if (gun != null) 
		{

			// RotateTowards returns the target itself once it is within the step, so the equality
			// checks below can then match and reverse z.
			gun.transform.rotation = Quaternion.RotateTowards(gun.transform.rotation, Quaternion.Euler(0, 0, z), 20 * Time.deltaTime);


			if (gun.transform.rotation == Quaternion.Euler (0, 0, angle1)) 
			{
				z = angle2;
			}

			if(gun.transform.rotation == Quaternion.Euler (0, 0, angle2))
			{
				z = angle1;
			}

		}






		lr.SetPosition (0, pos1.position);
		// Only the direction is used; the raycast has no distance limit, so hits beyond pos2 also
		// count.
		huongChieu = new Vector2 (pos2.position.x - (pos1.position.x), pos2.position.y - (pos1.position.y));
		RaycastHit2D hit = Physics2D.Raycast(pos1.position, huongChieu );

		if (hit.collider != null && hit.collider.tag != "star") 
		{
			lr.SetPosition (1, hit.point);

			if (hit.collider.tag == "Ground") 
			{
				// Steps of 2000 degrees and 100 units snap laze straight onto the hit; Ground uses
				// 0 degrees, Respawn and stone 90.
				laze.transform.rotation = Quaternion.RotateTowards(laze.transform.rotation, Quaternion.Euler(0,0,0),2000);
				laze.SetActive (true);
				laze.transform.position = Vector3.MoveTowards (laze.transform.position, hit.point, 100);
			}

			if (hit.collider.tag == "Respawn") 
			{
				laze.transform.rotation = Quaternion.RotateTowards(laze.transform.rotation, Quaternion.Euler(0,0,90),2000);
				laze.SetActive (true);
				laze.transform.position = Vector3.MoveTowards (laze.transform.position, hit.point, 100);

			}

			if (hit.collider.tag == "stone") 
			{
				laze.transform.rotation = Quaternion.RotateTowards(laze.transform.rotation, Quaternion.Euler(0,0,90),2000);
				laze.SetActive (true);
				laze.transform.position = Vector3.MoveTowards (laze.transform.position, hit.point, 100);
			}

			if (hit.collider.tag == "Player") 
			{
				ControllerPlayer2.Die = true;
			}



		}

		if (hit.collider == null || hit.collider.tag == "star") 
		{
			lr.SetPosition (1, pos2.position);
			laze.SetActive (false);
		}

	}
}
