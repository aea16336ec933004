/*
 * Lazy MonoBehaviour singleton: Instance returns the cached component, or else finds one in the
 * scene, or else creates a GameObject named after T and adds one.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{ 
		get 
		{
			if (instance == null) 
			{ 
				instance = (T)FindObjectOfType (typeof(T)); 
			} 
   
			if (instance == null) 
			{
				GameObject obj = new GameObject (typeof(T).ToString ()); 
				instance = obj.AddComponent<T> ();
			}

			// Outside play mode in the editor the instance is destroyed and null is returned.
			if(Application.isEditor && !Application.isPlaying)
			{
				Destroy(instance);
				instance = null;
			}

			return instance; 
		} 
	}

	protected void RemoveInstance()
	{
		Destroy(instance);
		instance = null;
	}

	public static bool exists
	{
		get
		{
			return instance != null;
		}
		set
 		{

		}
	
	}
}
