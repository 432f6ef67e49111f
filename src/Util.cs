using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Runs in edit mode as well, so Awake also runs in the editor.
/// </summary>
[ExecuteInEditMode]
public class Util : MonoBehaviour {

	public static float yieldTime = 0.03f;


	//======================================================================
	// 게임환경
	//======================================================================
	static Util s_instance;	

	public static Util Instance { 
        get {
            return s_instance;
        } 
    }

	public bool RunInBackGround;
	public Vector2 MAX_SCREENSIZE = new Vector2(800, 480);
	
	public Vector2 SCREENRATE = Vector2.zero;	//화면해상도 비율
	public int	   CurScreen_width;
	public int     CurScreen_height;
	public Vector2 m_vMousePos = Vector2.zero; //마우스의 위치
	

	void Awake()
	{
		// 게임 오브젝트에 붙여진 컴포넌트를 가져옵니다.
        if (s_instance != null && Instance != this) {
            Destroy(this.gameObject);
            return;
        }

        // static으로 선언된 클래스 변수에 스크립트의 인스턴스를 대입합니다.
        s_instance = (Util)FindObjectOfType(typeof(Util));
        if (s_instance == null) {
            Debug.LogError("an instance of is need in the scene, but ther is none.");
        }

		if(RunInBackGround) {
			Application.runInBackground = true;
		}
	}
	
	void OnApplicationQuit() {
		s_instance = null;
	}
	//금일 마우스의 위치 값
	public Vector2 GetMousePosition()
	{
		return m_vMousePos;
	}

	public void UpdateMousePosition()
	{
		// Maps screen pixels onto the 800x480 design space and flips Y to a top-left origin; on a
		// 1600x960 screen, a mouse at (400, 960) becomes (200, 0).
		Vector2 rate = new Vector2(MAX_SCREENSIZE.x/ Screen.width, MAX_SCREENSIZE.y / Screen.height);
		
		m_vMousePos = new Vector2(Input.mousePosition.x * rate.x , (Screen.height - Input.mousePosition.y) * rate.y);
	}


	public Rect GetCenterScreen( float w , float h )
	{
		// The returned rect is in design-space units, not pixels.
		return new Rect( MAX_SCREENSIZE.x*0.5f - w*0.5f , MAX_SCREENSIZE.y*0.5f - h*0.5f , w , h );
	}

	/// <summary>
	/// Call from OnGUI: it rescales GUI drawing from design space up to the real screen, and
	/// recomputes the ratio only when the resolution changes.
	/// </summary>
	public void SetChangeScreen()
	{

		int width = Screen.width;
        int height = Screen.height;
        if (width != CurScreen_width || height != CurScreen_height) {
            CurScreen_width = width;
            CurScreen_height = height;
            SCREENRATE = new Vector2(width / MAX_SCREENSIZE.x, height / MAX_SCREENSIZE.y);
           
        }
        if (SCREENRATE.x != 1 || SCREENRATE.y != 1) {
            GUIUtility.ScaleAroundPivot(SCREENRATE, Vector2.zero);
        }
		
	}

	/// <summary>
	/// Elapsed time is measured in real time because timeScale may be 0; the scale is always
	/// restored to 1 when the wait ends.
	/// </summary>
	public IEnumerator TimeEventPause(float ScaleFactor,float ResumeTime)
	{
			 	
			Time.timeScale = 1f;  
			
			Time.timeScale = ScaleFactor;
			
			float StartTime = Time.realtimeSinceStartup;
			
			while (true) {
				if( Time.realtimeSinceStartup >= StartTime + ResumeTime)
				{
					Time.timeScale = 1f;  
					yield break;
				}
				yield return null;
			}

	}
	
	//Color 값을 0~255 에서 0~1형태의 스케일로 변경해서 리턴
	public static Color Convert_Color(int r , int g, int b)
	{
		return new Color( r/255.0f , g/255.0f , b/255.0f ,1 );
	}	

	//현재 초를 리턴
	public static long GetClientTime()
	{
		// Whole seconds counted from 0001-01-01 in local time, not Unix time.
		TimeSpan tmCurTime =  new TimeSpan(DateTime.Now.Ticks);

		return Convert.ToInt64(tmCurTime.TotalSeconds);
	}

	/// <summary>
	/// The position is set in world space; ref is not required, since Transform is a reference
	/// type.
	/// </summary>
	public static void SetX(ref Transform transform, float x) {
        Vector3 newPos = new Vector3(x, transform.position.y, transform.position.z);
        transform.position = newPos;
	}

	public static void SetY(ref Transform transform, float y) {
        Vector3 newPos = new Vector3(transform.position.x, y, transform.position.z);
        transform.position = newPos;
	}

	public static void SetZ(ref Transform transform, float z) {
        Vector3 newPos = new Vector3(transform.position.x, transform.position.y, z);
        transform.position = newPos;
	}

	/// <summary>
	/// Logs an error when the component is missing but still returns null to the caller.
	/// </summary>
	public static T GetSafeComponent<T>(GameObject obj) where T : MonoBehaviour {
		T component = obj.GetComponent<T>();
		
		if(component == null) {
			Debug.LogError("Expected to find component of type " + typeof(T) + " but found none", obj);
		}
		
		return component;
	}

	public static GameObject FindInChildren(GameObject go, string name) {
		// Also searches inactive children and the object itself, returning the first name match in
		// hierarchy order.
		foreach( Transform t in go.GetComponentsInChildren<Transform>(true) ) {
			if( t.gameObject.name == name ) {
				return t.gameObject;
			}
		}
		
		return null;
	}

	//GameObject의 SetActive 함수를 이용해 게임 오브젝트의 상태를 변경해준다
	//매개변수로 현재 GameObject의 state상태를 변경
	//매개변수로 GameObject를 얻어옴
	internal static void SetActive(GameObject obj,bool state)
	{
		obj.SetActive(state);
	}

	//GameObject의 SetActive 함수를 이용해 게임 오브젝트의 상태를 상태를 리턴해준다
	//매개변수로 현재 GameObject의 상태를 확인 할 수 있음
	//매개변수로 GameObject를 얻어옴
	internal static bool GetActive(GameObject obj)
	{
		return obj.activeInHierarchy;
	}

	//GameObject의 SetActiveFlag 하위 오브젝트에게도 적용
	//매개변수로 얻어온 rootObject 에 true/false 상태를 하위 까지 적용 해줌
	//매개변수로 GameObject
	//매개변수로 state
	internal static void SetActiveRecursively(GameObject rootObject, bool active) {
		rootObject.SetActive(active);

		// GetComponentsInChildren includes the root, so the root is set a second time.
		foreach (Transform child in rootObject.GetComponentsInChildren<Transform>(true)) {
			child.gameObject.SetActive(active);
		}
	}

}
