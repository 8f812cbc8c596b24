/*
 * Tracks hit points for a game object and reacts to hits and death. ApplyDamage branches on the
 * type string. A "Player" object loses a fixed amount, reports the hit to UnitHealth and
 * UIDamageManager, and at zero HP messages the player object and the objects with the TargetTag
 * tags. Other objects play a hit sound, lose the given damage and call Dead at zero HP. Start sets
 * unitHealth, which the player hit report needs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DamageManager : MonoBehaviour
{
	public int HP = 100;
	public string type = string.Empty;
	public string[] TargetTag = new string[] {string.Empty};
	public AudioClip[] HitSound;
	public GameObject Effect;
	
	private UnitHealth unitHealth;
	private bool playerIsDead;
	private int playerDamage;
    private static Dictionary<string, int> hl;
	
	void Start ()
	{
		unitHealth = gameObject.GetComponent<UnitHealth>();
	}
	
	public void ApplyDamage(int damage)
	{
		if(type == "Player")
		{
			if(!playerIsDead)
			{
				// The player loses 5 HP per hit whatever damage is passed, so 100 HP lasts 20
				// hits.
				damage = 5;
				
				playerDamage = damage;
				if(HP < 0)
					return;
				// The hit is reported only when hit sounds exist and Start found a UnitHealth.
				if(HitSound.Length > 0 && unitHealth != null)
				{
					unitHealth.OnDamage("Player", playerDamage, -gameObject.transform.forward);
					
					float ang = 0f;
					UIDamageManager.OnDamage(transform.position, true, ang, true);
					AudioSource.PlayClipAtPoint(HitSound[UnityEngine.Random.Range(0, HitSound.Length)], transform.position);
					StartCoroutine("onPlayerHit");
				}
				if(HP > 0)
					HP -= damage;
				// From HP 3 a hit leaves -2, and PlayerIsDead runs once because playerIsDead then
				// blocks later hits.
				if(HP <= 0)
				{
					PlayerIsDead();
					playerIsDead = true;
				}
			}
		}
		else
		{
				// Hits are ignored once HP is at or below zero, so Dead is not reached again.
				if(HP <= 0)
					return;
				if(HitSound.Length > 0 )
					AudioSource.PlayClipAtPoint(HitSound[UnityEngine.Random.Range(0, HitSound.Length)], transform.position);
				if(HP > 0)
					HP -= damage;
				if(HP <= 0)
				{
					Dead();
				}
		}
		
		
	}

    IEnumerator onPlayerHit()
	{
		yield return new WaitForSeconds(5);
	}
	
	void PlayerIsDead()
	{
		GameObject Player = GameObject.FindGameObjectWithTag("Player");
		
		GameObject bag = GameObject.Find("dollarBills.3_0");
		if(bag != null)
		{
			Player.SendMessage("DespawnItem", bag);
		}
		
		if(Player != null)
		{
			Player.SendMessage("onPlayerIsDead");
		}
		
		for(int i = 0; i < TargetTag.Length; i++)
		{
			if(GameObject.FindGameObjectsWithTag(TargetTag[i]).Length > 0)
			{
				GameObject[] enemy = GameObject.FindGameObjectsWithTag(TargetTag[i]);
				
				
				for(int x = 0; x < enemy.Length; x++)
				{
					// The bool test skips enemies that Unity has already destroyed.
					if(enemy[x])
						enemy[x].SendMessage("OnStopAttack");
				}
			}
		}
	}
	
	void Dead()
	{
		GameObject Player = GameObject.FindGameObjectWithTag("Player");
		
		// Types other than "Limo" and "Enemy" do nothing here.
		switch(type)
		{
		
		case "Limo" :
		if(Effect)
				Instantiate(Effect, transform.position, transform.rotation);
		GameObject enemy = GameObject.Find("EnemyM1_0");
		if(enemy != null)
			enemy.SendMessage("OnStopAttack");
		
		if(Player != null)
			Player.SendMessage("DespawnLimo", gameObject);
		break;
		
		case "Enemy" :
		if(Effect)
				Instantiate(Effect, transform.position, transform.rotation);
		GameObject enemy1 = GameObject.Find("EnemyM1_0");
		GameObject enemy2 = GameObject.Find("EnemyM3_0");
		
		// Only the object whose own name matches is sent OnStopAttack.
		if(gameObject.name == "EnemyM1_0")
		{
			enemy1.SendMessage("OnStopAttack");
		}
			
		if(gameObject.name == "EnemyM3_0")
		{
			enemy2.SendMessage("OnStopAttack");
		}

		break;
		
		}
	}
	
	

}
