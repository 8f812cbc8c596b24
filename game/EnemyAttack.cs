using UnityEngine;

/// <summary>
/// Mission enemy: while it attacks and the player is within range, it hits the player at its fire
/// interval. DamageManager sends OnStopAttack when the enemy or the player dies.
/// </summary>
public class EnemyAttack : MonoBehaviour 
{
	public float range = 50f;
	public int damage = 10;
	public float fireInterval = 1f;
	bool attacking;
	float nextShot;
	
	// A pooled enemy attacks again each time it is spawned.
	void OnEnable()
	{
		attacking = true;
		nextShot = 0f;
	}
	
	void OnStopAttack()
	{
		attacking = false;
	}
	
	void Update()
	{
		if(!attacking || Time.time < nextShot)
			return;
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if(player != null && Vector3.Distance(player.transform.position, transform.position) <= range)
		{
			nextShot = Time.time + fireInterval;
			player.SendMessage("ApplyDamage", damage);
		}
	}
}
