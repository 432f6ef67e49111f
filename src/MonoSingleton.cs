/*
 * Keeps one component of type T: Instance returns the registered one or searches the scene for it.
 */
using UnityEngine;
 
public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    protected static T _instance;
	public static T Instance
	{
		get
		{
			if(_instance == null)
			{				
				_instance = FindObjectOfType(typeof(T)) as T;
			}
			
			return _instance;
		}
	}
	
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this as T;
        }
        else if (_instance != this as T)
        {
            // Duplicates destroy their whole GameObject and return before Init.
            Destroy(this.gameObject);
			return;
        }
		Init();
    }
	
	public virtual void Init()
	{		
	}
}
