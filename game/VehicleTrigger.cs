/*
 * Tells the player when PlayerMain enters this trigger, passing triggerName, and when it leaves;
 * other colliders are ignored.
 */
using UnityEngine;

public class VehicleTrigger : MonoBehaviour 
{
	public GameControls player;
	public string triggerName = string.Empty;

	void OnTriggerEnter(Collider other)
	{
		if(other.name == "PlayerMain")
		{
			player.SendMessage("onInteractEnter", triggerName);
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if(other.name == "PlayerMain")
		{
			player.SendMessage("onInteractLeave");							
		}
	}
}
