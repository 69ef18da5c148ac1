/*
 * Turns press and release calls into a per-frame state: PressedDown on the first frame, Held after
 * that, Released for one frame, then None. LateUpdate records this frame's press for the next
 * Update to compare.
 */
using UnityEngine;

public class touchButton : MonoBehaviour
{
	private bool pressedDown;
	private bool pressedLastFrame;
	public InputManager.ButtonState CurrentState;

	public void PressDown(){
		pressedDown = true;
	}
	public void Release(){
		pressedDown = false;
	}
	void Update(){
		if (pressedDown) {
			if (pressedLastFrame) {
				CurrentState = InputManager.ButtonState.Held;
			} else {
				CurrentState = InputManager.ButtonState.PressedDown;
			}
		} else if (pressedLastFrame)
			CurrentState = InputManager.ButtonState.Released;
		else
			CurrentState = InputManager.ButtonState.None;
	}
	void LateUpdate(){
		pressedLastFrame = pressedDown;
	}
}
