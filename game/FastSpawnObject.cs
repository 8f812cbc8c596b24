using UnityEngine;
using renrilix.FastSpawn;

/// <summary>
/// Sits on each pooled prefab and on its instances. On a prefab it sets the pool's spawn type and
/// size; on an instance it names the prefab it came from, so the instance can go back to its pool.
/// </summary>
public class FastSpawnObject : MonoBehaviour
{
	public FastSpawn.SpawnType spawnType = FastSpawn.SpawnType.IfAvailable;
	public int spawnCount = 1;
	[System.NonSerialized]
	public Transform originalPrefab;
}
