using UnityEngine;

/// <summary>
/// Clase genérica que contiene una instancia estática del tipo especificado.
/// La instancia se busca en la escena o se crea lazily si no existe.
/// </summary>
public class CSingleton<T> : MonoBehaviour where T : MonoBehaviour 
{
	private static T _instance;
	
	/// <summary>
	/// Retorna la instancia del singleton, estaticamente.
	/// </summary>
	/// <value>The instance.</value>
	public static T instance
	{
		get
		{
			// Unity's overloaded null check also catches a destroyed instance, which triggers a
			// fresh lookup.
			if (_instance == null)
			{  
				// No hay instancia, buscar en la escena
				_instance = (T) FindObjectOfType(typeof(T));
				
				if (_instance == null)
				{
					// No existe instancia, crear una
					_instance = new GameObject("CSingleton").AddComponent<T>();
				}
				
				// Establecer el nombre del GameObject y configurar la jerarquia
				_instance.gameObject.name = _instance.GetType().Name;
				
				// All singletons are parented under one shared root, created on first need.
				if ( GameObject.Find("_Singletons") == null)
				{
					GameObject singleorg = new GameObject("_Singletons");
				}
				
				_instance.gameObject.transform.parent = GameObject.Find("_Singletons").transform;
			}
			
			return _instance;
		}
	}
}
