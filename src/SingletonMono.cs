/*
 * Lazy singleton that creates its own GameObject, marked DontDestroyOnLoad, whenever Instance is
 * read while unset; it does not search the scene.
 */
using UnityEngine;
/// <summary>
/// 单例的泛型实现方式的MonoBehaviour版
/// </summary>
public class SingletonMono<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;
	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject instObj = new GameObject(typeof(T).Name);
				DontDestroyOnLoad(instObj);
				_instance = instObj.AddComponent<T>();
			}
			return _instance;
		}
	}
}
