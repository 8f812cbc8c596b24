/*
 * Keeps pools of pre-instantiated copies of prefabs, so a spawn moves an existing instance instead
 * of instantiating a new one. Initialize must run first because it creates the table that maps
 * each prefab Transform to its pool. CreateInstancePool fills a pool once, SpawnObject hands
 * instances out, and UnspawnObject returns them. An Always pool cycles through a fixed ring and
 * reuses instances even if they are still out. An IfAvailable pool moves instances between an
 * available list and an in-use list, and stops handing them out when none are left.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace renrilix.FastSpawn
{
    public class FastSpawn
    {
        /// <summary>
        /// Each container fills one mode only. Always uses mAllObjects and currentIndex, and
        /// IfAvailable uses the two lists. SpawnObject and UnspawnObject tell the modes apart by
        /// whether mAllObjects is null.
        /// </summary>
        private class FastSpawnContainer
        {
            /// <summary>
            /// This is the slot in mAllObjects that the next Always spawn returns. It wraps to 0
            /// after the last slot.
            /// </summary>
            public int currentIndex = 0;

            /// <summary>
            /// The array is sized to spawnCount. A slot left unfilled stays null, and SpawnObject
            /// returns null for it without advancing currentIndex.
            /// </summary>
            public Transform[] mAllObjects = null;

            /// <summary>
            /// These instances have been handed out by SpawnObject and not yet returned by
            /// UnspawnObject.
            /// </summary>
            public List<Transform> mEnabledObjects = null;

            /// <summary>
            /// These instances are ready to be handed out. SpawnObject takes from the front and
            /// UnspawnObject appends to the back, so reuse is first-in first-out.
            /// </summary>
            public List<Transform> mDisabledObjects = null;
        }

        public enum SpawnType
        {
            Always,
            IfAvailable
        }

        public delegate void SpawnDelegate();

        public delegate void UnspawnDelegate();

        /// <summary>
        /// The callback runs once per created instance, in creation order, and receives the
        /// instance and the prefab used as its pool key.
        /// </summary>
        public delegate void NewInstanceCreatedDelegate(Transform transform, Transform originalPrefab);

        /// <summary>
        /// The table is null until Initialize runs. CreateInstancePool, DeleteInstancePool and
        /// DeleteInstancePools use it without a null check, so Initialize is a precondition for
        /// them.
        /// </summary>
        private Hashtable mFastSpawnContainers;

        private bool mSuppressDebugMessages = false;

        private bool mInitialized = false;

        private float mVersion = 1.0f;

        /// <summary>
        /// Only the first call returns true. Later calls return false and keep the existing table
        /// and the existing suppression flag.
        /// </summary>
        public bool Initialize(bool suppressDebugMessages)
        {
            if (mInitialized == true)
            {
                return false;
            }

            mFastSpawnContainers = new Hashtable();

            mSuppressDebugMessages = suppressDebugMessages;

            mInitialized = true;

            return mInitialized;
        }

        /// <summary>
        /// Destroys every non-null instance in all three collections and then nulls the
        /// collections. Unity defers Object.Destroy to the end of the current frame.
        /// </summary>
        private void UnloadFastSpawnContainer(FastSpawnContainer container)
        {
            if (container.mAllObjects != null)
            {
                foreach (Transform t in container.mAllObjects)
                {
                    if (t != null)
                    {
                        UnityEngine.Object.Destroy(t.gameObject);
                    }
                }
                container.mAllObjects = null;
            }

            if (container.mEnabledObjects != null)
            {
                foreach (Transform t in container.mEnabledObjects)
                {
                    if (t != null)
                    {
                        UnityEngine.Object.Destroy(t.gameObject);
                    }
                }
                container.mEnabledObjects.Clear();
                container.mEnabledObjects = null;
            }

            if (container.mDisabledObjects != null)
            {
                foreach (Transform t in container.mDisabledObjects)
                {
                    if (t != null)
                    {
                        UnityEngine.Object.Destroy(t.gameObject);
                    }
                }
                container.mDisabledObjects.Clear();
                container.mDisabledObjects = null;
            }
        }

        /// <summary>
        /// If the prefab already has a pool, only a notice is logged, and the existing pool's type
        /// and size stay unchanged. With a spawnCount of 0, the container gets neither the array
        /// nor the lists, so SpawnObject returns null for that prefab.
        /// </summary>
        public void CreateInstancePool(Transform prefab, SpawnType spawnType, int spawnCount, NewInstanceCreatedDelegate newInstanceCreatedDelegate)
        {
            if (mFastSpawnContainers.ContainsKey(prefab) == false)
            {
                    // create container
                FastSpawnContainer newFastSpawnContainer = new FastSpawnContainer();

                for (int loop = 0; loop < spawnCount; loop++)
                {
                    // Every instance starts at the world origin with identity rotation until it is
                    // spawned.
                    GameObject instanceGameObject = (GameObject)UnityEngine.Object.Instantiate(prefab.gameObject, Vector3.zero, Quaternion.identity);

                    // For example, prefab "Bullet" with loop 2 produces the name "Bullet_2".
                    instanceGameObject.name = prefab.name + "_" + loop;

                    Transform instanceTransform = instanceGameObject.GetComponent<Transform>();

                    if (instanceTransform != null)
                    {
                        if (spawnType == SpawnType.Always)
                        {
                            if (newFastSpawnContainer.mAllObjects == null)
                            {
                                // The array is created on the first instance and sized to the full
                                // spawnCount, so the loop index can be used directly as the slot.
                                newFastSpawnContainer.mAllObjects = new Transform[spawnCount];
                            }

                            newFastSpawnContainer.mAllObjects[loop] = instanceTransform;
                        }
                        else if (spawnType == SpawnType.IfAvailable)
                        {
                            if (newFastSpawnContainer.mDisabledObjects == null)
                            {
                                // Both lists are created together, so later code can use
                                // mEnabledObjects whenever mDisabledObjects exists.
                                newFastSpawnContainer.mDisabledObjects = new List<Transform>();
                                newFastSpawnContainer.mEnabledObjects = new List<Transform>();
                            }

                            newFastSpawnContainer.mDisabledObjects.Add(instanceTransform);
                        }

                        if (newInstanceCreatedDelegate != null)
                        {
                            newInstanceCreatedDelegate(instanceTransform, prefab);
                        }
                    }
                }
                // The pool is registered only after every instance is created, so a callback that
                // tries to spawn from this prefab finds no pool yet.
                mFastSpawnContainers.Add(prefab, newFastSpawnContainer);
            }
            else
            {
                if (Debug.isDebugBuild && mSuppressDebugMessages == false)
                {
                    Debug.Log("Fast Spawn notice: trying to instantiate already instantiated prefab");
                }
            }
        }

        public void DeleteInstancePool(Transform prefab)
        {
            if (mFastSpawnContainers.ContainsKey(prefab) == true)
            {
                FastSpawnContainer fastSpawnContainer = (FastSpawnContainer)mFastSpawnContainers[prefab];

                if (fastSpawnContainer != null)
                {
                    // delete all instances
                    UnloadFastSpawnContainer(fastSpawnContainer);

                    // The entry is removed only when a container was found. After this, the same
                    // prefab can be pooled again.
                    mFastSpawnContainers.Remove(prefab);
                }
            }
            else
            {
                if (Debug.isDebugBuild && mSuppressDebugMessages == false)
                {
                    Debug.Log("Fast Spawn notice: unable to unload prefab instances, not found");
                }
            }
        }

        public void DeleteInstancePools()
        {
            foreach (DictionaryEntry de in mFastSpawnContainers)
            {
                FastSpawnContainer fastSpawnContainer = (FastSpawnContainer)de.Value;

                if (fastSpawnContainer != null)
                {
                    UnloadFastSpawnContainer(fastSpawnContainer);
                }
            }

            // The table is cleared after the loop, because changing a Hashtable while enumerating
            // it throws.
            mFastSpawnContainers.Clear();
        }

        /// <summary>
        /// Returns null if the table or prefab is null, if the prefab has no pool, or if an
        /// IfAvailable pool has nothing left to hand out.
        /// </summary>
        public Transform SpawnObject(Transform prefab, Vector3 position, Quaternion rotation)
        {
            if (mFastSpawnContainers != null && prefab != null && mFastSpawnContainers.ContainsKey(prefab) == true)
            {
                FastSpawnContainer fastSpawnContainer = (FastSpawnContainer)mFastSpawnContainers[prefab];

                if (fastSpawnContainer != null)
                {
                    // check if spawning of objects is set to Always spawn type
                    if (fastSpawnContainer.mAllObjects != null)
                    {   
                        // For example, with 3 slots and currentIndex 2, slot 2 is returned and the
                        // index goes to 3, then wraps to 0.
                        Transform obj = fastSpawnContainer.mAllObjects[fastSpawnContainer.currentIndex];

                        if (obj != null)
                        {
                            // change rotation and position
                            obj.position = position;
                            obj.rotation = rotation;

                            // increase current index
                            fastSpawnContainer.currentIndex++;
                            if (fastSpawnContainer.currentIndex >= fastSpawnContainer.mAllObjects.Length)
                            {
                                fastSpawnContainer.currentIndex = 0;
                            }

                            return obj;
                        }
                    }
                    else if (fastSpawnContainer.mDisabledObjects != null && fastSpawnContainer.mDisabledObjects.Count > 0)
                    {
                        // Removing from the front of a List shifts the remaining elements, so each
                        // spawn costs time in proportion to the available count.
                        Transform obj = fastSpawnContainer.mDisabledObjects[0];

                        fastSpawnContainer.mDisabledObjects.RemoveAt(0);
                        fastSpawnContainer.mEnabledObjects.Add(obj);

                        obj.position = position;
                        obj.rotation = rotation;

                        return obj;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Works only for IfAvailable pools. A transform not found in the in-use list is ignored,
        /// so returning the same instance twice has no further effect. The instance's position and
        /// rotation are left as they are.
        /// </summary>
        public void UnspawnObject(Transform transform, Transform originalPrefab)
        {
            if (mFastSpawnContainers != null && originalPrefab != null && mFastSpawnContainers.ContainsKey(originalPrefab) == true )
            {
                FastSpawnContainer fastSpawnContainer = (FastSpawnContainer)mFastSpawnContainers[originalPrefab];

                if (fastSpawnContainer != null)
                {
                    // only allow sending disabled transform back to pool,
                    // non-disabled/always type containers not supported for now
                    if (fastSpawnContainer.mAllObjects == null)
                    {
                        if (fastSpawnContainer.mEnabledObjects != null && fastSpawnContainer.mEnabledObjects.Contains(transform) == true)
                        {
                            fastSpawnContainer.mEnabledObjects.Remove(transform);
                            fastSpawnContainer.mDisabledObjects.Add(transform);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the fixed value set in mVersion, which is 1.0.
        /// </summary>
        public float GetVersion()
        {
            return mVersion;
        }
    }
}
