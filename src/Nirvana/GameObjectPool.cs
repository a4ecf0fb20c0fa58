/*
 * Pools GameObjects per prefab: Spawn pops a freed instance of that prefab or instantiates one,
 * then parents and activates it, and Free deactivates an instance, unparents it and pushes it
 * back. prefabOf remembers the prefab of each instance made here, which is how Free tells a pooled
 * instance from any other object, which it destroys instead. SpawnAsset loads the prefab through
 * PrefabPool and returns a WaitSpawnGameObject, which keeps a coroutine waiting until the load
 * fills in Instance or Error.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Nirvana
{
    /// <summary>
    /// Spawns instances of prefabs, reusing the ones freed before it instantiates new ones.
    /// </summary>
    public sealed class GameObjectPool
    {
        public static readonly GameObjectPool Instance = new GameObjectPool();

        private readonly Dictionary<GameObject, Stack<GameObject>> freed = new Dictionary<GameObject, Stack<GameObject>>();
        private readonly Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();

        public T Spawn<T>(T prefab, Transform parent = null) where T : Component
        {
            return Spawn(prefab.gameObject, parent).GetComponent<T>();
        }

        private GameObject Spawn(GameObject prefab, Transform parent)
        {
            GameObject instance = null;
            if (freed.TryGetValue(prefab, out var stack) && stack.Count > 0)
            {
                instance = stack.Pop();
            }
            // Also reached when the popped instance was destroyed while pooled, since a destroyed
            // object compares equal to null; a new one is then made.
            if (instance == null)
            {
                instance = Object.Instantiate(prefab);
                prefabOf[instance] = prefab;
            }
            instance.transform.SetParent(parent);
            instance.SetActive(true);
            return instance;
        }

        public void Free(GameObject instance)
        {
            if (!prefabOf.TryGetValue(instance, out var prefab))
            {
                Object.Destroy(instance);
                return;
            }
            instance.SetActive(false);
            // Taken from under its parent, so a parent destroyed later does not take it along.
            instance.transform.SetParent(null);
            if (!freed.TryGetValue(prefab, out var stack))
            {
                freed[prefab] = stack = new Stack<GameObject>();
            }
            stack.Push(instance);
        }

        public WaitSpawnGameObject SpawnAsset(AssetID id)
        {
            var wait = new WaitSpawnGameObject();
            // With the prefab already kept, PrefabPool calls back before Load returns, so the wait
            // can be complete at once.
            PrefabPool.Instance.Load(id, prefab =>
            {
                if (prefab == null)
                {
                    wait.Error = "can't load " + id;
                }
                else
                {
                    wait.Instance = Spawn(prefab, null);
                }
            });
            return wait;
        }
    }

    /// <summary>
    /// Waits until an asset's prefab is loaded and spawned; then holds the instance, or the error.
    /// </summary>
    public sealed class WaitSpawnGameObject : CustomYieldInstruction
    {
        public GameObject Instance { get; internal set; }

        public string Error { get; internal set; }

        public override bool keepWaiting => Instance == null && Error == null;
    }
}
