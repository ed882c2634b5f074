/*
 * Keeps inactive copies of prefabs for reuse. Spawn takes the first live copy from the prefab's
 * free list, or instantiates a new one and remembers its prefab, then places, rotates and
 * activates it. Despawn hides a copy and puts it back on that list. The string overloads load the
 * prefab from Resources on every call. Both dictionaries are static and shared by all callers.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace Rooster
{
	// Copies of prefabs, reused once despawned
	public static class PoolUtils
	{
		/// <summary>
		/// Free copies for each prefab; a prefab's list is made on its first Spawn.
		/// </summary>
		private static readonly Dictionary<Transform, List<Transform>> despawned = new Dictionary<Transform, List<Transform>>();
		/// <summary>
		/// Maps each copy instantiated here to its prefab; Despawn uses it to find the copy's free
		/// list.
		/// </summary>
		private static readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();

		public static Transform Spawn(string name, Vector3 position, Quaternion rotation)
		{
			return Spawn(((GameObject)Resources.Load(name)).transform, position, rotation);
		}

		public static T Spawn<T>(string name, Vector3 position, Quaternion rotation) where T : Component
		{
			return Spawn(name, position, rotation).GetComponent<T>();
		}

		public static T Spawn<T>(Transform prefab, Vector3 position, Quaternion rotation) where T : Component
		{
			return Spawn(prefab, position, rotation).GetComponent<T>();
		}

		private static Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation)
		{
			List<Transform> free;
			if (!despawned.TryGetValue(prefab, out free))
				despawned[prefab] = free = new List<Transform>();
			// copies destroyed by a level load are not reused
			free.RemoveAll(t => t == null);

			Transform item;
			if (free.Count > 0)
			{
				item = free[0];
				free.RemoveAt(0);
			}
			else
			{
				item = ((GameObject)Object.Instantiate(prefab.gameObject)).transform;
				prefabOf[item] = prefab;
			}
			item.position = position;
			item.rotation = rotation;
			item.gameObject.SetActive(true);
			return item;
		}

		public static void Despawn(Transform t)
		{
			t.gameObject.SetActive(false);
			Transform prefab;
			// A transform not spawned here is only deactivated. The Contains check keeps a copy
			// despawned twice from being handed out twice.
			if (prefabOf.TryGetValue(t, out prefab) && !despawned[prefab].Contains(t))
				despawned[prefab].Add(t);
		}

		public static void Despawn(Transform t, float seconds)
		{
			DOTween.Sequence().AppendInterval(seconds).AppendCallback(() => Despawn(t));
		}
	}
}
