/// <summary>
/// Creates one T lazily on the first Instance read; OnApplicationQuit clears it, so the next read
/// creates another.
/// </summary>
public abstract class ClassSingleton<T> where T : ClassSingleton<T>, new()
{
	protected static T _instance;
	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new T(); 
			}
			return _instance;
		}
	}
	
	public void OnApplicationQuit()
	{
		_instance = null;
	}
	
	public virtual void Init()
	{}
	
}
