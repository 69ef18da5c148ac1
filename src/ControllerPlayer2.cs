/*
 * Controls the player character from three touchButtons. On the ground, pushes follow the slope
 * under the player; in the air they are weaker and horizontal, and a jump sets an upward velocity.
 * Collision callbacks keep ground, canJump, MoveDirection and the death flags current, and parent
 * the player to the Ground object it stands on. Death arrives through the static Die flag, set by
 * enemies, by thut contact while grounded, or by health reaching zero. Update runs the death
 * sequence once, then dead() opens the game-over popup, or the rewarded-video popup once a
 * checkpoint is touched; a finished video respawns the player there.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using SDK.Api;

public class ControllerPlayer2 : MonoBehaviour
{
	[SerializeField]
	private touchButton btnLeft;
	[SerializeField]
	private touchButton btnRight;
	[SerializeField]
	private touchButton btnJump;
	public enum ButtonState
	{
		None,
		PressedDown,
		Released,
		Held
	}

	private Camera cam;
	public GameObject popGO;
	public GameObject popWatch;
	public AudioSource audioVic;
	public AudioSource audioCheckPoint;
	public AudioSource audioDie;
	public AudioSource audioFall;
	public AudioSource audiotakeStar;
	public AudioSource audioHit;
	public AudioSource audioJump;
	private Rigidbody2D rb;
	private bool ground;
	private bool canMove = true;
	private bool canJump = true;
	private bool faceRight;
	public float playerSpeed;
	private Vector2 MoveDirection;
	/// <summary>
	/// Static, so other scripts can kill the player by setting it (enemyMove does), and Update
	/// consumes it; statics survive scene loads, hence the reset in Start.
	/// </summary>
	public static bool Die;
	public Animator anim;
	public Animator animHS;
	private bool thutDie;
	private bool canDie;
	private bool canHit= true;
	private bool Fall;
	/// <summary>
	/// Hits left: changeAnim lowers it and a finished rewarded video restores it to 3.
	/// </summary>
	private int health = 3;
	private Transform HS;
	/// <summary>
	/// Set once an HS trigger is touched; it then chooses the rewarded-respawn popup over game
	/// over, with HS as the respawn point.
	/// </summary>
	private bool coHS;
	private InterstitialAdControl fullads;
	// Use this for initialization
	void Start()
	{
		// Popups set the global timeScale to 0 and it carries over a scene reload, so it is put
		// back to 1 here.
		Time.timeScale = 1;
		rb = GetComponent<Rigidbody2D>();
		faceRight = true;
		Die = false;
		coHS = false;
		fullads = new InterstitialAdControl ();
		cam = Camera.main;
	}


	// Update is called once per frame
	void Update()
	{

		
		// Falling to y -10 or lower ends the run once, while neither popup is open: the game-over
		// popup without a checkpoint, the rewarded-respawn popup with one.
		if (this.transform.position.y <= -10 && !popGO.activeSelf && !popWatch.activeSelf) {
			if (!coHS) {
				fullads.loadAndShowAds ("game_over");
				popGO.SetActive (true);
				Time.timeScale = 0;
			}
			if (coHS) {
				popWatch.SetActive (true);
				Time.timeScale = 0;
			}
		}

		// Death by thut needs both flags, touching it (thutDie) while canDie is still true from
		// Ground contact; touching it in mid-air sets only thutDie.
		if (canDie && thutDie) {
			Die = true;
		}

		if (btnRight.CurrentState == InputManager.ButtonState.Held || btnRight.CurrentState == InputManager.ButtonState.PressedDown) {
			if (canMove) {
				if (ground) {
					// MoveDirection holds the ground normal, and (normal.y, -normal.x) is the
					// tangent pointing right, so pushes follow slopes: flat ground (0,1) gives
					// (1,0), and a normal of (-0.6,0.8) gives (0.8,0.6), up the slope.
					rb.AddForce (new Vector2 (1 * playerSpeed * MoveDirection.y, 1 * playerSpeed * -MoveDirection.x) * Time.smoothDeltaTime, ForceMode2D.Impulse);
				} else {
					// Airborne, only a third of playerSpeed, purely horizontal.
					rb.AddForce (new Vector2 (1 * playerSpeed/3, 0) * Time.smoothDeltaTime, ForceMode2D.Impulse);

				}
				if (!faceRight) {
					flip ();
				}
			}
		}
		if (btnLeft.CurrentState == InputManager.ButtonState.Held || btnLeft.CurrentState == InputManager.ButtonState.PressedDown) {
			if (canMove) {
				if (ground) {
					// The same tangent negated, so left pushes follow the slope the other way.
					rb.AddForce (new Vector2 (-1 * playerSpeed * MoveDirection.y, -1 * playerSpeed * -MoveDirection.x) * Time.smoothDeltaTime, ForceMode2D.Impulse);
				} else {
					rb.AddForce (new Vector2 (-1 * playerSpeed/3, 0) * Time.smoothDeltaTime, ForceMode2D.Impulse);
				}
				if (faceRight) {
					flip ();
				}
			}
		}
		if (btnJump.CurrentState == InputManager.ButtonState.Held || btnJump.CurrentState == InputManager.ButtonState.PressedDown) {
			if (canJump) {
				// ground is cleared at once so a held button cannot jump again until a collision
				// callback reports ground; horizontal velocity is kept, vertical becomes 11.
				if (ground) {
					audioJump.Play ();
					ground = false;
					rb.velocity = new Vector2 (rb.velocity.x, 11);
				}
			}
		}
		if (Die) {
			// Cleared first so the sequence runs once per death; RotateTowards with a 20000-degree
			// step snaps the player upright in a single call.
			Die = false;
			audioDie.Play ();
			gameObject.GetComponent<CircleCollider2D> ().enabled = false;
			rb.gravityScale = 0;
			canJump = false;
			canMove = false;
			transform.rotation = Quaternion.RotateTowards(transform.rotation,Quaternion.Euler(0,0,0),20000);
			anim.SetBool ("isDie", true);
			StartCoroutine (dead ());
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
		if (other.gameObject.tag == "Ground") {//neu va cham voi nen thi se reset lai
			canDie = true;
			// One contact, or two at nearly the same height (within 0.01), update ground state: a
			// contact below the player's center is a floor that allows jumping, one at or above
			// keeps only the normal's vertical part and blocks jumping.
			if (other.contacts.Length == 1) {
				if (other.contacts [0].point.y < transform.position.y) {
					MoveDirection = other.contacts [0].normal;
					canJump = true;
				}
				if (other.contacts [0].point.y >= transform.position.y) {
					MoveDirection = new Vector2(0, other.contacts [0].normal.y);

					canJump = false;
				}

				ground = true;

				// Parenting makes the player ride the Ground object; OnCollisionExit2D unparents
				// only from this same object.
				if (transform.parent == null) {//neu khi nen ko co nhan vat`
					transform.parent = other.transform;
				}
			} else if (Mathf.Abs(other.contacts[0].point.y - other.contacts[1].point.y) < 0.01f) {
				if (other.contacts [0].point.y < transform.position.y) {
					MoveDirection = other.contacts [0].normal;
					canJump = true;
				}
				if (other.contacts [0].point.y >= transform.position.y) {
					MoveDirection = new Vector2(0, other.contacts [0].normal.y);
		
					canJump = false;
				}

				ground = true;

				if (transform.parent == null) {//neu khi nen ko co nhan vat`
					transform.parent = other.transform;
				}
			}
		}
		// stone only marks the player grounded; MoveDirection keeps its last value.
		if (other.gameObject.tag == "stone") {
			ground = true;
		}
		if (other.gameObject.tag == "thut") {
			thutDie = true;
		}
		if (other.gameObject.tag == "enemy") {
			ground = true;
			// A hit only when the player's center is under 0.3 above the contact; higher counts as
			// a stomp, which enemyMove checks with the same 0.3 margin.
			if (transform.position.y < other.contacts[0].point.y + 0.3f) {
				transform.position += new Vector3 (0, 0.1f, 0);
				StartCoroutine (changeAnim ());
			}

		}

	}
	/// <summary>
	/// Repeats the Ground and thut handling each physics step while touching, so slope direction
	/// and jump permission follow the current contact; stone and enemy are not handled here.
	/// </summary>
	void OnCollisionStay2D(Collision2D other)
	{
		if (other.gameObject.tag == "Ground") {//neu va cham voi nen thi se reset lai
			canDie = true;
			if (other.contacts.Length == 1) {
				if (other.contacts [0].point.y < transform.position.y) {
					MoveDirection = other.contacts [0].normal;
					canJump = true;
				}
				if (other.contacts [0].point.y >= transform.position.y) {
					MoveDirection = new Vector2(0, other.contacts [0].normal.y);
					
					canJump = false;
				}
 
				ground = true;

				if (transform.parent == null) {//neu khi nen ko co nhan vat`
					transform.parent = other.transform;
				}
			} else if (Mathf.Abs(other.contacts[0].point.y - other.contacts[1].point.y) < 0.01f) {
				if (other.contacts [0].point.y < transform.position.y) {
					MoveDirection = other.contacts [0].normal;
					canJump = true;
				}
				if (other.contacts [0].point.y >= transform.position.y) {
					Debug.Log (other.contacts [0].point.y);
					Debug.Log (transform.position.y);
					MoveDirection = new Vector2(0, other.contacts [0].normal.y);

					canJump = false;
				}
				ground = true;

				if (transform.parent == null) {//neu khi nen ko co nhan vat`
					transform.parent = other.transform;
				}
			}
		}
		if (other.gameObject.tag == "thut") {
			thutDie = true;
		}
	}
	void OnCollisionExit2D(Collision2D other)
	{
		// Only leaving the current parent counts, so stepping off a second piece of ground keeps
		// the player grounded.
		if (other.gameObject.tag == "Ground"&&other.transform==transform.parent) {
			transform.parent = null;
			canJump = false;


			ground = false;
				canDie = false;

		}
		if (other.gameObject.tag == "thut") {
			thutDie = false;
		}

	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.tag == "star") {
			audiotakeStar.Play ();
			Destroy (other.gameObject);

		}
		if (other.gameObject.tag == "Vic") {
			
			audioVic.Play ();
			int scene = SceneManager.GetActiveScene().buildIndex;
			if (PlayerPrefs.HasKey ("ScenceSAVE")) {
				// Stores buildIndex minus one, only when that raises it: clearing build index 5
				// with 3 saved writes 4. With no key yet, 0 is written whatever the scene.
				if (PlayerPrefs.GetInt ("ScenceSAVE") <= scene-1) {
					PlayerPrefs.SetInt ("ScenceSAVE", scene-1);
					PlayerPrefs.Save ();
				}
			} else {
				PlayerPrefs.SetInt ("ScenceSAVE", 0);
				PlayerPrefs.Save ();
			}
			// LoadScene completes on the next frame, so the ad call below still runs.
			SceneManager.LoadScene (scene+1);
			fullads.loadAndShowAds ("game_over");
		}

		if (other.gameObject.tag == "HS") {
			audioCheckPoint.Play ();
			animHS.enabled = true;
			coHS = true;
			// Kept as the respawn point HandleAdResult moves the player and camera to.
			HS = other.gameObject.transform;
			StartCoroutine (changeAnimLol ());
		}

	}
	IEnumerator changeAnim()
	{
		// Each hit costs one health and opens a 0.5 s window in which further hits are ignored;
		// the zero check runs after the wait, so the third hit takes health from 1 to 0 and Die is
		// set 0.5 s later.
		if (health > 0)
		if (canHit) {
			health--;
			canHit = false;
			audioHit.Play ();
			anim.SetBool ("isHurt", true);
			yield return new WaitForSeconds (0.5f);
			anim.SetBool ("isHurt", false);
			canHit = true;
		}
		if (health <= 0) {
			Die = true;
		}
	}
	IEnumerator changeAnimLol()
	{

		anim.SetBool ("isLol", true);
		yield return new WaitForSeconds (0.5f);
		anim.SetBool ("isLol", false);

	}


	IEnumerator dead()
	{
		// Waits 2 s of scaled time, then shows the popup that matches coHS and freezes time.
		yield return new WaitForSeconds (2.0f);

		if (!coHS) {
			fullads.loadAndShowAds ("game_over");
			popGO.SetActive (true);
			Time.timeScale = 0;
		}
		if (coHS) {
			popWatch.SetActive (true);
			Time.timeScale = 0;
		}
	}
	public void showAds(){
		// Nothing happens while the rewardedVideo placement is not ready; the outcome arrives in
		// HandleAdResult.
		if (Advertisement.IsReady ("rewardedVideo")) {
			var options = new ShowOptions { resultCallback = HandleAdResult };
			Advertisement.Show ("rewardedVideo",options);
		}
	}
	void HandleAdResult(ShowResult result){
		switch (result) {
		case ShowResult.Finished:
			// Finished: full health, the death freeze and the watch popup undone; the 2000 step jumps to the
			// checkpoint and the camera moves only in x. Skipped or failed reloads the scene.
			health = 3;
			popWatch.SetActive (false);
			Time.timeScale = 1;
			anim.SetBool ("isDie", false);
			transform.position = Vector3.MoveTowards (transform.position, HS.position, 2000);
			cam.transform.position = Vector3.MoveTowards (cam.transform.position, new Vector3 (HS.position.x, cam.transform.position.y, cam.transform.position.z), 2000);
			gameObject.GetComponent<CircleCollider2D> ().enabled = true;
			// Undoes the death lock set in Update, with gravity at 3 instead of the 0 used while
			// dead.
			rb.gravityScale = 3;
			canJump = true;
			canMove = true;
			Debug.Log ( " da xem het");

			break;
		case ShowResult.Skipped:
			SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
			Debug.Log ( " chua xem het");
			break;
		case ShowResult.Failed:
			SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
			Debug.Log ( "loi");
			break;
			
		}
	}

}
