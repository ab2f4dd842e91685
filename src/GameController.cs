using UnityEngine;

public class GameController : MonoBehaviour
{
	public enum State { PreShot, Shooting }

	public State state = State.PreShot;
	public bool paused;
	public bool showingRightMenu;
	public bool startedPlaying;

	public void StartedTouching()
	{
		// Once play has started, Touches accepts presses anywhere left of the right edge.
		startedPlaying = true;
	}

	public void StoppedTouching()
	{
		// The aim ends with the shot, which is now in flight.
		state = State.Shooting;
	}
}
