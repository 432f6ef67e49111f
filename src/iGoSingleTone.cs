using UnityEngine;

/// <summary>
/// Scene singleton: Instance stays null until some Awake runs and never creates an object.
/// </summary>
public class iGoSingleTone <T> : MonoBehaviour where T : MonoBehaviour
{
    protected static T s_instance;
    public static T Instance
	{
		get
		{
			return s_instance;
		}
	}

    protected virtual void Awake()
	{
        // A later duplicate destroys its whole GameObject, not just this component.
        if (s_instance !=null && Instance != this)
		{
			Destroy(this.gameObject);
			return;
		}
		// The first object to wake becomes the instance, so a later duplicate finds it set.
		s_instance = this as T;
        if (s_instance == null)
			Debug.LogError("an instance of "+typeof(T)+"is need in the scene, but ther is none.");
	}
}
