// Stand-in for the EasyTouch library (not the library itself): virtual sticks and buttons raise
// static events with the control's name. Touch, Release, Move and MoveEnd are the one way the host
// raises them; a control can be touched only while the GameObject of its name is active.
using UnityEngine;

public class MovingJoystick
{
	public string joystickName;
	public Vector2 joystickAxis;
}

public class EasyJoystick : MonoBehaviour
{
	public delegate void JoystickMoveHandler(MovingJoystick move);
	public delegate void JoystickMoveEndHandler(MovingJoystick move);
	public static event JoystickMoveHandler On_JoystickMove;
	public static event JoystickMoveEndHandler On_JoystickMoveEnd;

	/// <summary>False, and nothing raised, while the stick is hidden.</summary>
	public static bool Move(string joystickName, Vector2 axis)
	{
		if (GameObject.Find(joystickName) == null)
			return false;
		MovingJoystick move = new MovingJoystick();
		move.joystickName = joystickName;
		move.joystickAxis = axis;
		if (On_JoystickMove != null)
			On_JoystickMove(move);
		return true;
	}

	public static bool MoveEnd(string joystickName)
	{
		if (GameObject.Find(joystickName) == null)
			return false;
		MovingJoystick move = new MovingJoystick();
		move.joystickName = joystickName;
		if (On_JoystickMoveEnd != null)
			On_JoystickMoveEnd(move);
		return true;
	}
}

public class EasyButton : MonoBehaviour
{
	public delegate void ButtonPressHandler(string buttonName);
	public delegate void ButtonUpHandler(string buttonName);
	public static event ButtonPressHandler On_ButtonPress;
	public static event ButtonUpHandler On_ButtonUp;

	/// <summary>False, and nothing raised, while the button is hidden.</summary>
	public static bool Press(string buttonName)
	{
		if (GameObject.Find(buttonName) == null)
			return false;
		if (On_ButtonPress != null)
			On_ButtonPress(buttonName);
		return true;
	}

	public static bool Release(string buttonName)
	{
		if (GameObject.Find(buttonName) == null)
			return false;
		if (On_ButtonUp != null)
			On_ButtonUp(buttonName);
		return true;
	}
}
