/// <summary>
/// 单例的泛型实现方式的原版
/// </summary>
public class SingletonNormal<T> where T : class,new()
{
	private static readonly object locker = new object();

	private static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				// The second null test inside the lock stops two threads that both saw null from
				// each creating an instance.
				lock (locker)
				{
					if (_instance == null)
					{
						_instance = new T();
					}
				}
			}
			return _instance;
		}
	}
}
