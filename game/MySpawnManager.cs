using UnityEngine;
using renrilix.FastSpawn;

/// <summary>
/// One in each City scene: pools the mission enemies and pickups with FastSpawn. Instances are
/// named prefab name + "_" + index (EnemyM1_0, Limo_0, ...), which GameControls and DamageManager
/// look up.
/// </summary>
public class MySpawnManager : MonoBehaviour
{
	public static MySpawnManager SharedInstance;

	[System.Serializable]
	public class EnemyCharacters
	{
		public FastSpawnObject EnemyShotgun;
		public FastSpawnObject EnemyLimo;
		public FastSpawnObject EnemyMiniGun;
	}

	[System.Serializable]
	public class Pickups
	{
		public FastSpawnObject dollarBills;
	}

	public EnemyCharacters enemyCharacters = new EnemyCharacters();
	public Pickups pickups = new Pickups();
	FastSpawn fastSpawn = new FastSpawn();

	void Awake()
	{
		SharedInstance = this;
	}

	public void LoadEnemiesAndPickups()
	{
		fastSpawn.Initialize(false);
		CreatePool(enemyCharacters.EnemyShotgun);
		CreatePool(enemyCharacters.EnemyLimo);
		CreatePool(enemyCharacters.EnemyMiniGun);
		CreatePool(pickups.dollarBills);
	}

	void CreatePool(FastSpawnObject prefab)
	{
		if(prefab != null)
			fastSpawn.CreateInstancePool(prefab.transform, prefab.spawnType, prefab.spawnCount, OnInstanceCreated);
	}

	// Instances wait inactive until they are spawned.
	void OnInstanceCreated(Transform instance, Transform originalPrefab)
	{
		instance.gameObject.SetActive(false);
		instance.GetComponent<FastSpawnObject>().originalPrefab = originalPrefab;
	}

	/// <summary>
	/// Null when the prefab has no pool or its pool has nothing free.
	/// </summary>
	public FastSpawnObject SpawnObject(FastSpawnObject prefab, Vector3 position, Quaternion rotation)
	{
		Transform instance = fastSpawn.SpawnObject(prefab.transform, position, rotation);
		if(instance == null)
			return null;
		instance.gameObject.SetActive(true);
		return instance.GetComponent<FastSpawnObject>();
	}

	public void UnspawnObject(FastSpawnObject instance)
	{
		fastSpawn.UnspawnObject(instance.transform, instance.originalPrefab);
		instance.gameObject.SetActive(false);
	}
}
