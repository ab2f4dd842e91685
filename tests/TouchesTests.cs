using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TouchesTests : Scene
{
	[Fact]
	public void DragAndReleaseLaunchesTheBallOppositeThePull()
	{
		Open();
		Do("press 500 900");
		Assert.Equal(new Color(1, 1, 1, 0.2f), Get<Image>("StartDot").color);
		Assert.Equal(new Vector3(500, 900, 0), GameObject.Find("StartDot").transform.position);
		Do("move 400 800");
		Assert.Equal(45, Get<Pointer>("Pointer").transform.localEulerAngles.z, 3);
		Do("release 400 800");

		Assert.Equal(1.7f, Get<Rigidbody2D>("Ball").velocity.x, 3);
		Assert.Equal(1.7f, Get<Rigidbody2D>("Ball").velocity.y, 3);
		Assert.Equal(Color.clear, Get<Image>("StartDot").color);
		Assert.NotEqual(GameController.State.PreShot, Get<GameController>("GameController").state);
	}

	[Fact]
	public void PressesCountOnlyInsideTheAimingZones()
	{
		Open();
		GameController controller = Get<GameController>("GameController");
		bool Accepts(int x, int y)
		{
			controller.state = GameController.State.PreShot;
			Get<Image>("StartDot").color = Color.clear;
			Do($"press {x} {y}");
			bool accepted = Get<Image>("StartDot").color.a > 0;
			Do("release 100 100");
			return accepted;
		}

		// Before play: the middle band left of the right edge, or the bottom left corner.
		Assert.False(Accepts(500, 1700));
		Assert.False(Accepts(700, 300));
		Assert.False(Accepts(900, 900));
		Assert.True(Accepts(300, 300));
		// Once play has started, anywhere left of the right edge.
		Assert.True(Accepts(500, 1700));
		Assert.False(Accepts(900, 100));

		// A release over the right edge keeps the drag going; the next one fires.
		controller.state = GameController.State.PreShot;
		Do("press 500 900");
		Do("release 900 800");
		Assert.Equal(GameController.State.PreShot, controller.state);
		Do("release 400 800");
		Assert.NotEqual(GameController.State.PreShot, controller.state);

		// Paused: the dot hides and a press aims nothing.
		controller.state = GameController.State.PreShot;
		controller.paused = true;
		Do("press 500 900");
		Assert.Equal(Color.clear, Get<Image>("StartDot").color);
		controller.paused = false;
		Do("release 400 800");
		Assert.Equal(GameController.State.PreShot, controller.state);
	}
}
