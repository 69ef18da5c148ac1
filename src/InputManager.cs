using UnityEngine;

public class InputManager : MonoBehaviour
{
	/// <summary>
	/// State type set by touchButton and read by ControllerPlayer2.
	/// </summary>
	public enum ButtonState
	{
		None,
		PressedDown,
		Released,
		Held
	}
	public GameObject popPause;

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		// GetKey is true on every frame Escape is held.
		if (Input.GetKey (KeyCode.Escape)) {
			popPause.SetActive (true);
		}

	}
}
