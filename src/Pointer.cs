using UnityEngine;

public class Pointer : MonoBehaviour
{
	public Rigidbody2D ball;
	float angle;
	float power;

	/// <summary>
	/// Keeps the aim, the angle in radians, and shows it: turned to the angle, scaled with the power.
	/// </summary>
	public void Set(float angle, float power)
	{
		this.angle = angle;
		this.power = power;
		transform.localEulerAngles = new Vector3(0, 0, angle * Mathf.Rad2Deg);
		transform.localScale = new Vector3(power, power, 1);
	}

	public void Fire()
	{
		ball.velocity = power * new Vector2(Mathf.Cos(angle), Mathf.Sin(angle));
	}
}
