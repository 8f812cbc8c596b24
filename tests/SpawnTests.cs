/*
 * Checks object pooling at two levels. One is the City's spawn manager, whose pools fill with
 * inactive instances that appear only for their own mission. The other is a bare FastSpawn with
 * hand-made prefabs. In the pool tests, an Always pool hands its instances out in turn, while an
 * IfAvailable pool returns null once it is empty and takes back an instance only once.
 */
using renrilix.FastSpawn;
using UnityEngine;
using Xunit;

public class SpawnTests : GameTest
{
	[Fact]
	public void CityStartLoadsThePoolsInactive()
	{
		StartCity(2);
		foreach (string instance in new[] { "EnemyM1_0", "Limo_0", "EnemyM3_0", "dollarBills.3_0" })
			Assert.False(Obj(instance).active);
	}

	[Fact]
	public void MissionTriggersSpawnOnlyOnTheirOwnMission()
	{
		StartCity(1);
		GameObject player = Obj("PlayerMain");
		player.SendMessage("OnSetMission", 2);
		Assert.False(Obj("dollarBills.3_0").active);
		player.SendMessage("OnSetMission", 1);
		Assert.True(Obj("EnemyM1_0").active);
		// The limo's spawn point for mission one, matched to two decimal places.
		Assert.Equal(486.63f, Obj("Limo_0").transform.position.x, 2);

		// Loading the City again builds fresh pools, so the limo from mission one is inactive in
		// the new scene.
		StartCity(2);
		Obj("PlayerMain").SendMessage("OnSetMission", 2);
		Assert.True(Obj("dollarBills.3_0").active);
		Assert.True(Obj("EnemyM3_0").active);
		Assert.False(Obj("Limo_0").active);
	}

	[Fact]
	public void DespawnedInstanceGoesBackAndSpawnsAgain()
	{
		StartCity(2);
		GameObject player = Obj("PlayerMain");
		player.SendMessage("OnSetMission", 2);
		GameObject bag = Obj("dollarBills.3_0");
		player.SendMessage("DespawnItem", bag);
		Assert.False(bag.active);
		MySpawnManager spawns = MySpawnManager.SharedInstance;
		// Assert.Same proves that the despawned bag itself is handed out again, not a new
		// instance.
		Assert.Same(bag, spawns.SpawnObject(spawns.pickups.dollarBills, Vector3.zero, Quaternion.identity).gameObject);
		Assert.True(bag.active);
	}

	/// <summary>
	/// An inactive object used as the prefab a pool copies. The copies are named after it with an
	/// index, as in Crate_0.
	/// </summary>
	static Transform Prefab(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go.transform;
	}

	[Fact]
	public void AlwaysPoolsHandOutRoundRobin()
	{
		FastSpawn pool = new FastSpawn();
		Assert.True(pool.Initialize(true));
		// A second Initialize on the same pool returns false.
		Assert.False(pool.Initialize(true));
		Transform prefab = Prefab("Crate");
		pool.CreateInstancePool(prefab, FastSpawn.SpawnType.Always, 3, null);
		string[] names = new string[4];
		for (int i = 0; i < 4; i++)
			names[i] = pool.SpawnObject(prefab, Vector3.zero, Quaternion.identity).name;
		// Three instances serve four spawns: the fourth wraps round to Crate_0.
		Assert.Equal(new[] { "Crate_0", "Crate_1", "Crate_2", "Crate_0" }, names);
	}

	[Fact]
	public void IfAvailablePoolsRunDryAndRefuseASecondUnspawn()
	{
		FastSpawn pool = new FastSpawn();
		pool.Initialize(true);
		Transform prefab = Prefab("Bag");
		pool.CreateInstancePool(prefab, FastSpawn.SpawnType.IfAvailable, 1, null);
		Transform bag = pool.SpawnObject(prefab, Vector3.zero, Quaternion.identity);
		Assert.Null(pool.SpawnObject(prefab, Vector3.zero, Quaternion.identity));
		pool.UnspawnObject(bag, prefab);
		// The repeated unspawn of the same bag is ignored, so after it one spawn succeeds and the
		// next returns null.
		pool.UnspawnObject(bag, prefab);
		Assert.Same(bag, pool.SpawnObject(prefab, Vector3.zero, Quaternion.identity));
		Assert.Null(pool.SpawnObject(prefab, Vector3.zero, Quaternion.identity));
	}

	[Fact]
	public void DeletingPoolsDestroysTheirInstances()
	{
		FastSpawn pool = new FastSpawn();
		pool.Initialize(true);
		Transform crate = Prefab("Crate"), bag = Prefab("Bag");
		pool.CreateInstancePool(crate, FastSpawn.SpawnType.Always, 2, null);
		pool.CreateInstancePool(bag, FastSpawn.SpawnType.IfAvailable, 2, null);
		Transform spawned = pool.SpawnObject(crate, Vector3.zero, Quaternion.identity);
		pool.DeleteInstancePool(crate);
		// Deleting a pool makes its prefab unspawnable at once, but its instances are destroyed
		// only once the frame runs. == is used because a destroyed object compares equal to null
		// while the reference stays.
		Assert.Null(pool.SpawnObject(crate, Vector3.zero, Quaternion.identity));
		Host.Frame();
		Assert.True(spawned == null);
		Assert.NotNull(pool.SpawnObject(bag, Vector3.zero, Quaternion.identity));
		// A deleted pool can be built again for the same prefab.
		pool.CreateInstancePool(crate, FastSpawn.SpawnType.Always, 1, null);
		Assert.NotNull(pool.SpawnObject(crate, Vector3.zero, Quaternion.identity));
		// Clears every pool, so neither prefab can be spawned afterwards.
		pool.DeleteInstancePools();
		Assert.Null(pool.SpawnObject(bag, Vector3.zero, Quaternion.identity));
		Assert.Null(pool.SpawnObject(crate, Vector3.zero, Quaternion.identity));
	}
}
