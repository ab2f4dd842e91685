using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TouchesTests
{
	[Fact]
	public void DragAndReleaseLaunchesTheBallOppositeThePull()
	{
		Application.Quit();
		GameObject ball = new GameObject("Ball");
		Pointer pointer = new GameObject("Pointer").AddComponent<Pointer>();
		pointer.ball = ball.AddComponent<Rigidbody2D>();
		Touches touches = new GameObject("Touches").AddComponent<Touches>();
		touches.gameController = new GameObject("GameController").AddComponent<GameController>();
		touches.pointer = pointer;
		touches.startingPointDot = new GameObject("StartDot");
		Image dot = touches.startingPointDot.AddComponent<Image>();

		Input.mousePosition = new Vector3(500, 900, 0);
		Input.mouseWentDown = true;
		Application.RunFrame();
		Assert.Equal(0.2f, dot.color.a);
		Assert.Equal(new Vector3(500, 900, 0), touches.startingPointDot.transform.position);

		Input.mousePosition = new Vector3(400, 800, 0);
		Application.RunFrame();
		Input.mouseWentUp = true;
		Application.RunFrame();

		Assert.Equal(1.7f, pointer.ball.velocity.x, 3);
		Assert.Equal(1.7f, pointer.ball.velocity.y, 3);
		Assert.Equal(Color.clear, dot.color);
		Assert.NotEqual(GameController.State.PreShot, touches.gameController.state);
	}
}
