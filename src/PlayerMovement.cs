using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class PlayerMovement : MonoBehaviour
{
	[SerializeField] Vector3 levelPosition;
	[SerializeField] Player player;
	[SerializeField] float fuelConsumption = 5;
	[SerializeField] Rigidbody rb;
	[SerializeField] float turnAngle = 25;

	public float speed;
	bool isSprinted;
	public float turnSpeed;
	[SerializeField] float JoystickDeadZone = 0.2f;
	float curTurnAngle;
	bool isControlEnabled = true; // In Pause Mode or return to level - turn false
	float speedMultiplier = 1; // 1 - normal speed, more than 1- forsage

	public float forsageSpeed = 1.1f; //Multiplier

	void FixedUpdate()
	{
		// Set every physics step along the forward axis, so rotation alone steers the plane.
		rb.velocity = transform.forward * speed * speedMultiplier;

		if (isControlEnabled)
		{
			// Pitch takes the inverted vertical axis and yaw the horizontal one, both scaled by
			// turnSpeed.
			transform.Rotate(new Vector3
			(-CrossPlatformInputManager.GetAxis("Vertical") * Time.deltaTime * turnSpeed,//X axis
			CrossPlatformInputManager.GetAxis("Horizontal") * Time.deltaTime * turnSpeed,//Y axis
			0));//Z axis
			// Roll closes 10% of the gap per step toward curTurnAngle * turnAngle, e.g. full stick
			// banks toward 25 degrees. It uses the previous step's curTurnAngle.
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, Mathf.LerpAngle(transform.eulerAngles.z, curTurnAngle * turnAngle, 0.1f));

			// Inside the dead zone (|x| <= 0.2) the wings level out.
			if (CrossPlatformInputManager.GetAxis("Horizontal") < -JoystickDeadZone || CrossPlatformInputManager.GetAxis("Horizontal") > JoystickDeadZone)
			{
				curTurnAngle = -CrossPlatformInputManager.GetAxis("Horizontal");
			}
			else
			{
				curTurnAngle = 0;
			}

			if (isSprinted)
			{
				// Fuel drains only while the player has control; an empty tank ends the boost.
				player.fuel.ChangeValueInDeltaTime(-fuelConsumption);
				if (!player.fuel.CheckValue(Mathf.Epsilon))
					NormalSpeed();
			}
		}

		else //When player moving to level
		{
			// With control off, the plane turns slowly toward levelPosition instead of following
			// input.
			Vector3 dirToLevel = levelPosition - transform.position;
			Quaternion rotationToLevel = Quaternion.LookRotation(dirToLevel);
			transform.rotation = Quaternion.Slerp(transform.rotation, rotationToLevel, Time.deltaTime * 0.5f);
		}

		curTurnAngle = Mathf.Clamp(curTurnAngle, -1, 1);
	}
	//Speed up for a while
	public void SpeedUp()
	{
		// Boost starts only when at least fuelConsumption fuel is available.
		if (player.fuel.CheckValue(fuelConsumption))
		{
			speedMultiplier = forsageSpeed;
			isSprinted = true;
		}
	}

	public void NormalSpeed()
	{
		isSprinted = false;
		speedMultiplier = 1;
	}

	void Update()
	{
		
	}


	public void ReturnPlayerToLevel()
	{
		isControlEnabled = false;
	}

	public void PlayerHasReturnedToLevel()
	{
		isControlEnabled = true;
	}
}
