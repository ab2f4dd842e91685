/*
 * Turns a mouse or touch drag into aiming before a shot. A press in an allowed screen area sets a
 * start point and shows a faint dot. While the drag is held, the smoothed offset from that point
 * sets the pointer's angle and power. Releasing fires and resets. Outside the PreShot state, or
 * while paused or in the side menu, the dot is hidden and a release cancels the drag.
 */
using UnityEngine;
using UnityEngine.UI;

public class Touches : MonoBehaviour
{	
	public GameController gameController;
	public Pointer pointer;
	public GameObject startingPointDot;
	/// <summary>
	/// These are the last three pointer positions. Zero means no sample yet, and each release
	/// clears them.
	/// </summary>
	Vector3 lastPoint = Vector2.zero;
	Vector3 lastPoint2 = Vector2.zero;
	Vector3 lastPoint3 = Vector2.zero;
	Vector2 startingPoint = Vector2.zero;
	bool mouseDown;

	void Update()
	{
		if (gameController.state == GameController.State.PreShot && !gameController.paused && !gameController.showingRightMenu)
		{
			if(mouseDown)
			{
				Vector3 curPoint = Input.mousePosition;
				Vector3 avgPoint = curPoint;

				// Not enough data to compute an average so just use current point
				if (lastPoint != Vector3.zero && lastPoint2 != Vector3.zero && lastPoint3 != Vector3.zero)
					avgPoint = (curPoint + lastPoint + lastPoint2) / 3.0f;
				
				float x = avgPoint.x - startingPoint.x;
				float y = avgPoint.y - startingPoint.y;
				float dist = Mathf.Sqrt(x * x + y * y);
				
				if(dist != 0)
				{
					var rad = Mathf.Atan2(y, x);
					// A 100-pixel drag gives a power of 1.7.
					var power = 0.017f * dist; // heuristic

					// Adding PI points the shot opposite the drag, so pulling back aims forward
					// like a slingshot.
					var realRad = rad + Mathf.PI;
					pointer.Set(realRad, power);
				}
				else
				{
					pointer.Set(0, 0);
				}

				lastPoint3 = lastPoint2;
				lastPoint2 = lastPoint;
				lastPoint = curPoint;
			}
			
			// The right fifth of the screen never starts a drag. Before play starts, a press must
			// also fall in the band between 27% and 80% of the height, or in the lower-left area
			// below 27% of the height and left of half the width.
			if(Input.GetMouseButtonDown(0))
			{
				Vector3 tempPoint = Input.mousePosition;

				if(gameController.startedPlaying)
				{
					if( tempPoint.x < 0.8f * Screen.width )
					{
						mouseDown = true;
					}
				}
				else if( tempPoint.y > 0.27f * Screen.height && tempPoint.y < 0.8f * Screen.height && tempPoint.x < 0.8f * Screen.width )
				{
					mouseDown = true;
				}
				else if( tempPoint.y < 0.27f * Screen.height && tempPoint.x < 0.5f * Screen.width )
				{
					mouseDown = true;
				}
				
				if(mouseDown)
				{
					gameController.StartedTouching();
					
					startingPoint = new Vector2(tempPoint.x, tempPoint.y);
					startingPointDot.transform.position = tempPoint;

					ShowStartingPointDot();
				}
			}
			
			if(Input.GetMouseButtonUp(0))
			{
				// A release counts as a shot only if a drag was started and the release lands left
				// of 80% of the width. Either way, the smoothing history is cleared.
				if(Input.mousePosition.x < 0.8f * Screen.width && mouseDown)
				{
					mouseDown = false;
					
					HideStartingPointDot();
					pointer.Fire();
					// The aim resets after firing so the pointer shows nothing until the next
					// drag.
					pointer.Set(0.0f, 0.0f);
					gameController.StoppedTouching();
				}

				lastPoint = Vector2.zero;
				lastPoint2 = Vector2.zero;
				lastPoint3 = Vector2.zero;
			}
		}
		else
		{
			HideStartingPointDot();

			// A release while paused or in the side menu ends the drag without a shot.
			if(Input.GetMouseButtonUp(0))
			{
				mouseDown = false;
				pointer.Set(0.0f, 0.0f);
				lastPoint = Vector2.zero;
				lastPoint2 = Vector2.zero;
				lastPoint3 = Vector2.zero;
			}
		}
	}

	void HideStartingPointDot()
	{
		startingPointDot.GetComponent<Image>().color = Color.clear;
	}

	void ShowStartingPointDot()
	{
		startingPointDot.GetComponent<Image>().color = new Color(1, 1, 1, 0.2f);
	}
}
