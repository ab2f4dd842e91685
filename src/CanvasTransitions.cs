/*
 * Slides this object on and off screen by one full screen width or height, easing each slide
 * through moveCurve over 21 frames. Start takes the object's initial position as its on-screen
 * resting spot. From it, Start records off-screen reference coordinates, then parks the object off
 * screen. Move-in routines evaluate the curve from 0 up to 1, and move-out routines from 1 down to
 * 0, so a move out retraces the move-in path in reverse. Flash methods chain a move in, a hold
 * counted in frames, and a move out.
 */
using UnityEngine;
using System.Collections;

public class CanvasTransitions : MonoBehaviour {

	private float startingLeftX;
	private float startingRightX;
	private float startingTopY;

	public bool moveVertical;

	public AnimationCurve moveCurve;

	void Start () {
		// These are captured before the position changes below, so a slide whose curve ends at 1
		// returns to this starting position.
		startingLeftX = transform.position.x - Screen.width;
		startingRightX = transform.position.x + Screen.width;
		startingTopY = transform.position.y + Screen.height;

		Vector3 tmp = transform.position;

		if (moveVertical) {
			tmp.y += Screen.height;
		} else {
			tmp.x = -Screen.width;
		}

		transform.position = tmp;
	}


#region move left / right

	public void FlashLeft () {
		StartCoroutine ("FlashLeftRoutine");
	}
	IEnumerator FlashLeftRoutine () {
		MoveInLeft ();

		// MoveInLeft only starts its coroutine, so these 70 frames include its 21-frame slide,
		// leaving about 49 frames at rest; all timings here count frames rather than seconds.
		for (int i = 0; i < 70; i++) {
			yield return null;
		}

		MoveOutLeft ();
	}

	public void MoveInLeft () {
		StartCoroutine ("MoveInLeftRoutine");
	}
	public void MoveOutLeft () {
		StartCoroutine ("MoveOutLeftRoutine");
	}

	IEnumerator MoveInLeftRoutine () {
		float startingY = transform.position.y;
		for (int i = 0; i <= 20; i++) {
			// With curve(0)=0 and curve(1)=1, x runs from startingLeftX to startingLeftX +
			// Screen.width, which is the original x; z is set to 0 on every step.
			transform.position = new Vector3(startingLeftX + Screen.width * moveCurve.Evaluate(i / 20.0f), startingY, 0.0f);
			yield return null;
		}
	}

	IEnumerator MoveOutLeftRoutine () {
		float startingY = transform.position.y;
		for (int i = 20; i >= 0; i--) {
			transform.position = new Vector3(startingLeftX + Screen.width * moveCurve.Evaluate(i / 20.0f), startingY, 0.0f);
			yield return null;
		}
	}

	public void MoveInRight () {
		StartCoroutine ("MoveInRightRoutine");
	}
	public void MoveOutRight () {
		StartCoroutine ("MoveOutRightRoutine");
	}

	IEnumerator MoveInRightRoutine () {
		float startingY = transform.position.y;
		for (int i = 0; i <= 20; i++) {
			transform.position = new Vector3(startingRightX - Screen.width * moveCurve.Evaluate(i / 20.0f), startingY, 0.0f);
			yield return null;
		}
	}

	IEnumerator MoveOutRightRoutine () {
		float startingY = transform.position.y;
		for (int i = 20; i >= 0; i--) {
			transform.position = new Vector3(startingRightX - Screen.width * moveCurve.Evaluate(i / 20.0f), startingY, 0.0f);
			yield return null;
		}
	}
#endregion


#region move top / down

	public void FlashTop () {
		StartCoroutine ("FlashTopRoutine");
	}
	IEnumerator FlashTopRoutine () {
		MoveInTop ();

		for (int i = 0; i < 90; i++) {
			yield return null;
		}

		MoveOutTop ();
	}

	public void MoveInTopInstant() {
		// This equals the original y recorded in Start, so the panel is placed at rest without
		// animating.
		transform.position = new Vector3(transform.position.x, startingTopY - Screen.height, 0.0f);
	}

	public void MoveInTop () {
		StartCoroutine ("MoveInTopRoutine");
	}
	public void MoveOutTop () {
		StartCoroutine ("MoveOutTopRoutine");
	}

	IEnumerator MoveInTopRoutine () {
		float startingX = transform.position.x;
		for (int i = 0; i <= 20; i++) {
			transform.position = new Vector3(startingX, startingTopY - Screen.height * moveCurve.Evaluate(i / 20.0f), 0.0f);
			yield return null;
		}
	}

	IEnumerator MoveOutTopRoutine () {
		float startingX = transform.position.x;
		for (int i = 20; i >= 0; i--) {
			transform.position = new Vector3(startingX, startingTopY - Screen.height * moveCurve.Evaluate(i / 20.0f), 0.0f);
			yield return null;
		}
	}
#endregion


}
