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
		// Takes whichever object FindObjectOfType returns, which need not be this one.
		s_instance = (T)FindObjectOfType(typeof(T));
        if (s_instance == null)
			Debug.LogError("an instance of "+typeof(T)+"is need in the scene, but ther is none.");
	}
}
