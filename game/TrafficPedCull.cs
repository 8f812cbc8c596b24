/*
 * Culls a city block's traffic, pedestrians and dynamic objects around the player. On Start, the
 * members of the Vehicles, Peds and Dynamics groups are active in Block1 and are deactivated in
 * every other block. When PlayerMain or one of the listed vehicles enters, inactive members are
 * reactivated and sent onWakeUp. The player is told the block name, and the label shows a street
 * name for 5 seconds. On exit, members of those groups and of Enemies are deactivated.
 */
using UnityEngine;
using System.Collections;

public class TrafficPedCull : MonoBehaviour 
{
	public dfLabel LocationLabel;
	public GameControls player;
	// Use this for initialization
	void Start () 
	{
		foreach(Transform t in gameObject.transform)
		{
			// The block name is tested for each child, but it is the same on every pass, so a
			// whole block takes one branch or the other.
			if(gameObject.name == "Block1")
			{
				if(t.name == "Vehicles" || t.name == "Peds" || t.name == "Dynamics")
				{
					foreach(Transform m in t.transform)
					{	
						if(m != null)
						{
							m.active = true;		
						}
					}
				}
			}
			else
			{			
				if(t.name == "Vehicles" || t.name == "Peds" || t.name == "Dynamics")
				{
					foreach(Transform m in t.transform)
					{	
						if(m != null)
						{
							// Start is invoked by message while each member is still active.
							// DontRequireReceiver avoids an error when a member has no such
							// method.
							m.SendMessage("Start", SendMessageOptions.DontRequireReceiver);
							m.active = false;		
						}
					}
				}
			}
		}
		
		
	}
	
	
	/// <summary>
	/// Both calls use the string name because StopCoroutine by name only stops runs that were
	/// started by name.
	/// </summary>
	void FadeLocationLabel()
	{
		StopCoroutine("OnFadeLocationLabel");
		StartCoroutine("OnFadeLocationLabel");
	}
	
	IEnumerator OnFadeLocationLabel()
	{
		// There is no null check here because both callers only reach this after checking
		// LocationLabel.
		LocationLabel.active = true;
		// The name stays visible for 5 s. Entering again stops the older run and starts anew.
		yield return new WaitForSeconds(5f);
		if(LocationLabel != null)
		{
			LocationLabel.active = false;	
		}
	}
	
	
	void OnTriggerEnter(Collider other)
	{
		// Names are matched exactly, and any other collider entering the block is ignored.
		if(other.name == "PlayerMain" || other.name == "Idle Car" || other.name == "BikeTouring" || 
			other.name == "QuadBike" || other.name == "CrossBike" || other.name == "Meshes" || other.name == "Scooter"
			|| other.name == "VanDelivery" || other.name == "TruckCab" || other.name == "SchoolBus" || other.name == "IceCreamTruck")
		{		
			foreach(Transform t in gameObject.transform)
			{
				// Entering wakes vehicles, pedestrians and dynamics. "Enemies" is deactivated on
				// exit but is not re-enabled here.
				if(t.name == "Vehicles" || t.name == "Peds" || t.name == "Dynamics")
				{
					foreach(Transform m in t.transform)
					{	
						if(m != null)
						{
							// Only inactive members are woken, so members that are already running
							// do not get onWakeUp again.
							if(m.active == false)
							{
								m.active = true;	
								m.SendMessage("onWakeUp", SendMessageOptions.DontRequireReceiver);
							}
						}
					}
				}
				
			}
			
			// Unlisted block names skip both the location message and the label. The location
			// message is sent even when LocationLabel is null.
			switch(gameObject.name)
			{
			case "Block1":
				player.SendMessage("onSetCurrentLocation", "Block1");
				if(LocationLabel != null)
				{
					LocationLabel.Text = "Branksome Ave";
					FadeLocationLabel();
				}
				break;
			case "Block2":
				player.SendMessage("onSetCurrentLocation", "Block2");
				if(LocationLabel != null)
				{
					LocationLabel.Text = "Park Ave";
					FadeLocationLabel();
				}
				break;
			case "Block3":
				player.SendMessage("onSetCurrentLocation", "Block3");
				if(LocationLabel != null)
				{
					LocationLabel.Text = "Branksome Heath";
					FadeLocationLabel();
				}
				break;
			case "Block4":
				player.SendMessage("onSetCurrentLocation", "Block4");
				if(LocationLabel != null)
				{
					LocationLabel.Text = "Branksome Lane";
					FadeLocationLabel();
				}
				break;
			case "Block5":
				player.SendMessage("onSetCurrentLocation", "Block5");
				if(LocationLabel != null)
				{
					LocationLabel.Text = "Hammworthy Way";
					FadeLocationLabel();
				}
				break;
			case "Block6":
				player.SendMessage("onSetCurrentLocation", "Block6");
				if(LocationLabel != null)
				{
					LocationLabel.Text = "Sandford Square";
					FadeLocationLabel();
				}
				break;
			case "Block7":
				player.SendMessage("onSetCurrentLocation", "Block7");
				if(LocationLabel != null)
				{
					LocationLabel.Text = "Sandford Bridge";
					FadeLocationLabel();
				}
				break;
			case "Block8":
				player.SendMessage("onSetCurrentLocation", "Block8");
				if(LocationLabel != null)
				{
					LocationLabel.Text = "Falklands Circle";
					FadeLocationLabel();
				}
				break;
			}
		}
	}
	void OnTriggerExit(Collider other)
	{
		// The same name list as on entry, so any of these colliders leaving deactivates the
		// block's groups.
		if(other.name == "PlayerMain" || other.name == "Idle Car" || other.name == "BikeTouring" || 
			other.name == "QuadBike" || other.name == "CrossBike" || other.name == "Meshes" || other.name == "Scooter"
			|| other.name == "VanDelivery" || other.name == "TruckCab" || other.name == "SchoolBus" || other.name == "IceCreamTruck")
		{
			
			foreach(Transform t in gameObject.transform)
			{
				if(t.name == "Vehicles" || t.name == "Peds" || t.name == "Dynamics" || t.name == "Enemies")
				{
					foreach(Transform m in t.transform)
					{	
						if(m != null)
						{
							if(m.active == true)
							{
								m.active = false;
							}
						}
					}
				}
			}
		}
	}
	
}
