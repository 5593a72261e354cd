// Stand-in for Lean Pool (Lean.LeanPool): Spawn reuses a despawned copy of the prefab or instantiates one;
// Despawn deactivates the copy after the delay (scaled time) and keeps it for reuse.
using System.Collections.Generic;
using UnityEngine;

namespace Lean
{
    public static class LeanPool
    {
        static readonly Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();
        static readonly List<GameObject> despawned = new List<GameObject>();
        static readonly Dictionary<GameObject, float> timers = new Dictionary<GameObject, float>();

        static LeanPool()
        {
            EngineHost.Resetting += () =>
            {
                prefabOf.Clear();
                despawned.Clear();
                timers.Clear();
            };
            EngineHost.TweenStep += dt =>
            {
                foreach (var clone in new List<GameObject>(timers.Keys))
                    if ((timers[clone] -= dt) <= 0) Despawn(clone);
            };
        }

        public static GameObject Spawn(GameObject prefab)
        {
            return Spawn(prefab, Vector3.zero, Quaternion.identity);
        }

        public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation, Transform parent = null)
        {
            despawned.RemoveAll(c => !c);
            var clone = despawned.Find(c => prefabOf[c] == prefab);
            if (clone)
            {
                despawned.Remove(clone);
                clone.transform.SetParent(parent);
                clone.transform.position = position;
                clone.transform.rotation = rotation;
            }
            else
            {
                // This stub sets no capacity and does no preloading; Lean Pool's pool components
                // can cap or preload the copies of each prefab.
                clone = Object.Instantiate(prefab, position, rotation);
                clone.transform.SetParent(parent);
                prefabOf[clone] = prefab;
            }
            clone.SetActive(true);
            return clone;
        }

        public static void Despawn(GameObject clone, float delay = 0)
        {
            if (delay > 0)
            {
                timers[clone] = delay;
                return;
            }
            timers.Remove(clone);
            if (!clone) return;
            clone.SetActive(false);
            despawned.Add(clone);
        }
    }
}
