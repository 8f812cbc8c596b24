// Stand-in for the weapon kit's WeaponLauncher (not the kit itself): no projectile is simulated; a
// shot hits the nearest active target in range at once, and the clip is counted and reloaded.
using System.Collections;
using UnityEngine;

public class WeaponLauncher : MonoBehaviour
{
	public bool ShowHUD = true;
	public string[] TargetTag = new string[0];
	public int Damage = 20;
	public float Distance = 100f;
	public int AmmoMax = 10;
	public float ReloadTime = 2f;
	int shotsFired;
	bool reloading;

	public void Shoot()
	{
		if (reloading)
			return;
		GameObject target = null;
		float nearest = Distance;
		foreach (string targetTag in TargetTag)
			foreach (GameObject candidate in GameObject.FindGameObjectsWithTag(targetTag))
			{
				float d = Vector3.Distance(candidate.transform.position, transform.position);
				if (d <= nearest)
				{
					nearest = d;
					target = candidate;
				}
			}
		Debug.Log("shot " + name + (target != null ? " hits " + target.name : ": no target in range"));
		if (target != null)
			target.SendMessage("ApplyDamage", Damage, SendMessageOptions.DontRequireReceiver);
		shotsFired++;
		if (shotsFired >= AmmoMax)
			StartCoroutine(Reload());
	}

	/// <summary>The player (tagged Player) hears of the reload at its start and end.</summary>
	IEnumerator Reload()
	{
		reloading = true;
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if (player != null)
			player.SendMessage("onReloadWeapon");
		yield return new WaitForSeconds(ReloadTime);
		shotsFired = 0;
		reloading = false;
		if (player != null)
			player.SendMessage("onReloaded");
	}
}
