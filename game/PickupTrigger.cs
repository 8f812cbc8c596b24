using UnityEngine;

/// <summary>
/// Mission pickup (the money bag): the player walking into it collects it.
/// </summary>
public class PickupTrigger : MonoBehaviour 
{
	void OnTriggerEnter(Collider other)
	{
		if(other.name == "PlayerMain")
		{
			other.SendMessage("DespawnPickup", gameObject);
		}
	}
}
