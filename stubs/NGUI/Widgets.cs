// Stand-in for the NGUI widget kit's widgets: UIRect, UIWidget, UILabel, UISprite, UI2DSprite,
// UIButton, UIToggle, UISlider, UIGrid, UIPanel, UIAtlas and UICamera.Notify. They keep state only.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public virtual float alpha { get; set; } = 1f;
}

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public override float alpha { get { return color.a; } set { color.a = value; } }
	public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UIAtlas : MonoBehaviour { }

public class UISprite : UIWidget
{
	public string spriteName = string.Empty;
	public UIAtlas atlas;
}

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;
}

public class UIButton : MonoBehaviour
{
	bool mIsEnabled = true;
	// A disabled button component takes no clicks either.
	public bool isEnabled { get { return enabled && mIsEnabled; } set { mIsEnabled = value; } }
	public string normalSprite = string.Empty;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		if (isEnabled) EventDelegate.Execute(onClick);
	}
}

public class UIToggle : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool mValue;
	public bool value
	{
		get { return mValue; }
		set
		{
			if (mValue == value) return;
			mValue = value;
			EventDelegate.Execute(onChange);
		}
	}
	// Like NGUI's, it tells its listeners its state once when it starts.
	void Start() { EventDelegate.Execute(onChange); }
	void OnClick() { value = !value; }
}

public class UISlider : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();
	float mValue = 1f;
	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mValue == v) return;
			mValue = v;
			EventDelegate.Execute(onChange);
		}
	}
}

public class UIGrid : MonoBehaviour { }

public class UIPanel : UIRect
{
	public Vector2 clipOffset;
}

public static class UICamera
{
	// A click: the message goes to the clicked object's components.
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null || !go.activeInHierarchy) return;
		go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}
}
