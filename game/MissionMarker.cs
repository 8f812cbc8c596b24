/*
 * Acts as a mission marker trigger that reports arrivals to an object named ControlsGame and to
 * the player. A collider named after one of four vehicles counts as a drop-off: it hides that
 * vehicle's marker, hides the driving controls and sends the matching DroppedOff message.
 * PlayerMain on foot, with InVehicle false, picks a character by triggerName; it starts dialogue
 * 1, hides player controls, hides that character's marker and starts that character's cutscene.
 * onHideMarker finds the marker by scene name and plays the MarkerEnter cue.
 */
using UnityEngine;

public class MissionMarker : MonoBehaviour 
{
	public GameObject player;
	/// <summary>
	/// Selects the character case; an empty or unlisted value matches no case, so an on-foot entry
	/// then does nothing.
	/// </summary>
	public string triggerName = string.Empty;
	bool InVehicle;
	
	void OnTriggerEnter(Collider other)
	{
		// Looked up by name on every entry with no null check, so the scene must contain an object
		// named ControlsGame for the SendMessage calls below.
		GameObject guiControl = GameObject.Find("ControlsGame");
		
			
		// These vehicle checks ignore triggerName and InVehicle, so any marker carrying this
		// script reacts to any of the four vehicle names.
		if(other.name == "TruckCab")
			{
				onHideMarker("BigTruck");
				guiControl.SendMessage("OnHideDrivingControls");
				guiControl.SendMessage("DroppedOffBigTruck");
				player.SendMessage("DroppedOffBigTruck");
				
			}
			
		if(other.name == "Van")
			{
				onHideMarker("VanM");
				guiControl.SendMessage("OnHideDrivingControls");
				guiControl.SendMessage("DroppedOffVan");
				player.SendMessage("DroppedOffVan");	
				
			}
			
		if(other.name == "Helicopter")
			{
				onHideMarker("Helicopter");
				guiControl.SendMessage("OnHideDrivingControls");
				guiControl.SendMessage("DroppedOffHelicopter");
				player.SendMessage("DroppedOffHelicopter");	
				
			}
		
		if(other.name == "boatTrigger")
			{
				onHideMarker("Boat");
				guiControl.SendMessage("OnHideDrivingControls");
				guiControl.SendMessage("DroppedOffBoat");
				player.SendMessage("DroppedOffBoat");
				
				
			}
			
		// InVehicle stays false until an OnInVehicle message sets it, so on-foot character
		// triggers work by default.
		if(other.name == "PlayerMain" && !InVehicle)
		{
			switch(triggerName)
			{
			case "Charlie":
				if(gameObject != null)
				{
					// Dialogue is set on both the GUI and the player before controls are hidden.
					// The marker is hidden before the cutscene message goes out.
					guiControl.SendMessage("OnSetPlayDialogue", 1);
					player.SendMessage("OnSetPlayDialogue", 1);
					player.SendMessage("OnHidePlayerControls");
					onHideMarker("Charlie");
					player.SendMessage("OnSetPlayerCutscene", "Charlie");
					}	
				break;
			case "Boss":
				if(gameObject != null)
				{
					guiControl.SendMessage("OnSetPlayDialogue", 1);
					player.SendMessage("OnSetPlayDialogue", 1);
					player.SendMessage("OnHidePlayerControls");
					onHideMarker("Boss");
					player.SendMessage("OnSetPlayerCutscene", "Boss");
				}	
				break;
			case"Informant":
				if(gameObject != null)
				{
					guiControl.SendMessage("OnSetPlayDialogue", 1);
					player.SendMessage("OnSetPlayDialogue", 1);
					player.SendMessage("OnHidePlayerControls");
					onHideMarker("Informant");
					player.SendMessage("OnSetPlayerCutscene", "Informant");
				}	
				break;	
			case"Gangster1":
				if(gameObject != null)
				{
					guiControl.SendMessage("OnSetPlayDialogue", 1);
					player.SendMessage("OnSetPlayDialogue", 1);
					player.SendMessage("OnHidePlayerControls");
					onHideMarker("Gangster1");
					player.SendMessage("OnSetPlayerCutscene", "Gangster1");
				}	
				break;
			case"Gangster2":
				if(gameObject != null)
				{
					guiControl.SendMessage("OnSetPlayDialogue", 1);
					player.SendMessage("OnSetPlayDialogue", 1);
					player.SendMessage("OnHidePlayerControls");
					onHideMarker("Gangster2");
					player.SendMessage("OnSetPlayerCutscene", "Gangster2");
				}	
				break;
			}
		}
			
			
	}
	
	/// <summary>
	/// Set from outside by SendMessage; while it is true, the character cases are skipped.
	/// </summary>
	void OnInVehicle(bool bVehicle)
	{
		InVehicle = bVehicle;
	}
	
	/// <summary>
	/// Vehicle markers are both made invisible and deactivated, while character markers only lose
	/// their renderer and stay active. The MarkerEnter cue plays unless it is already playing; an
	/// unknown name matches no case and does nothing, not even the sound.
	/// </summary>
	void onHideMarker(string mName)
	{
		GameObject marker = null;
		switch(mName)
		{
			case "Boat":
			marker = GameObject.Find("MissionMarkerBoat");
			if(marker != null)
				{
					marker.renderer.enabled = false;
					marker.SetActive(false);
				}
			if(!AudioController.IsPlaying("MarkerEnter"))
			{
				AudioController.Play("MarkerEnter");	
			}
			break;
			
			case "Helicopter":
			marker = GameObject.Find("MissionMarkerHelli");
			if(marker != null)
				{
					marker.renderer.enabled = false;
					marker.SetActive(false);
				}
			if(!AudioController.IsPlaying("MarkerEnter"))
			{
				AudioController.Play("MarkerEnter");	
			}
			break;
			
			case "VanM":
			marker = GameObject.Find("MissionMarkerVan");
			if(marker != null)
				{
					marker.renderer.enabled = false;
					marker.SetActive(false);
				}
			if(!AudioController.IsPlaying("MarkerEnter"))
			{
				AudioController.Play("MarkerEnter");	
			}
			break;
			
			case "BigTruck":
			marker = GameObject.Find("MissionMarkerBigTruck");
			if(marker != null)
				{
					marker.renderer.enabled = false;
					marker.SetActive(false);
				}
			if(!AudioController.IsPlaying("MarkerEnter"))
			{
				AudioController.Play("MarkerEnter");	
			}
			break;
			
			case "Charlie":
			marker = GameObject.Find("MissionMarkerCharlie");
			if(marker != null)
				{
					// The object stays active, so any collider on it keeps firing even though it
					// can no longer be seen.
					marker.renderer.enabled = false;
				}
			if(!AudioController.IsPlaying("MarkerEnter"))
			{
				AudioController.Play("MarkerEnter");	
			}
			break;
			
			case "Boss":
			marker = GameObject.Find("MissionMarkerBoss");
			if(marker != null)
			{
				marker.renderer.enabled = false;
			}
			if(!AudioController.IsPlaying("MarkerEnter"))
			{
				AudioController.Play("MarkerEnter");	
			}
			break;
			
			case "Informant":
			marker = GameObject.Find("MissionMarkerInformant");
			if(marker != null)
			{
				marker.renderer.enabled = false;
			}
			if(!AudioController.IsPlaying("MarkerEnter"))
			{
				AudioController.Play("MarkerEnter");	
			}
			break;
			
			case "Gangster1":
			marker = GameObject.Find("MissionMarkerGangster1");
			if(marker != null)
			{
				marker.renderer.enabled = false;
			}
			if(!AudioController.IsPlaying("MarkerEnter"))
			{
				AudioController.Play("MarkerEnter");	
			}
			break;
			
			case "Gangster2":
			marker = GameObject.Find("MissionMarkerGangster2");
			if(marker != null)
				{
					marker.renderer.enabled = false;
				}
			if(!AudioController.IsPlaying("MarkerEnter"))
			{
				AudioController.Play("MarkerEnter");	
			}
			break;
		}
		
	}
}
