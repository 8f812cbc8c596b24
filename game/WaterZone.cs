using UnityEngine;

/// <summary>
/// Water: the player swims while inside.
/// </summary>
public class WaterZone : MonoBehaviour 
{
	void OnTriggerEnter(Collider other)
	{
		if(other.name == "PlayerMain")
		{
			other.SendMessage("onEnterWater");
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if(other.name == "PlayerMain")
		{
			other.SendMessage("onLeaveWater");
		}
	}
}
