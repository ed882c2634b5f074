using UnityEngine;

namespace Rooster
{
	// The live one of the scene: found in it, or made when it holds none
	public class SingletonGame<T> : MonoBehaviour where T : MonoBehaviour
	{
		private static T instance;

		public static T Instance
		{
			get
			{
				// one destroyed by a level load compares equal to null
				if (instance == null)
				{
					instance = FindObjectOfType<T>();
					if (instance == null)
						instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
				return instance;
			}
		}
	}

	// The same, kept across level loads
	public class Singleton<T> : SingletonGame<T> where T : MonoBehaviour
	{
		public static new T Instance
		{
			get
			{
				T t = SingletonGame<T>.Instance;
				DontDestroyOnLoad(t.gameObject);
				return t;
			}
		}
	}
}
