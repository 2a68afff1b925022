using UnityEngine;

/// <summary>
/// Base for components with one live instance. Unlike CSingleton it leaves the object where it is,
/// since some singletons are found by their hierarchy path.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	/// <summary>
	/// The live T in the scene; when there is none, a new GameObject named after T is made with T
	/// added.
	/// </summary>
	public static T Instance
	{
		get
		{
			// Unity's overloaded null check also catches a destroyed instance, which triggers a
			// fresh lookup.
			if (instance == null)
			{
				instance = FindObjectOfType<T>();

				if (instance == null)
				{
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			}

			return instance;
		}
	}

	protected virtual void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}
}
