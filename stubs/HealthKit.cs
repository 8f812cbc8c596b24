// Stand-in for the health and HUD kit (not the kit itself): UnitHealth keeps a unit's health, and
// UIDamageManager records and logs the hit indicator it would show on screen.
using UnityEngine;

public class UnitHealth : MonoBehaviour
{
	public float health = 100f;

	public void OnDamage(string attacker, int damage, Vector3 direction)
	{
		health -= damage;
	}
}

public static class UIDamageManager
{
	public static int indicatorsShown;
	public static float lastAngle;

	public static void OnDamage(Vector3 position, bool show, float angle, bool isPlayer)
	{
		if (!show)
			return;
		indicatorsShown++;
		lastAngle = angle;
		Debug.Log("hit indicator at angle " + angle);
	}
}
