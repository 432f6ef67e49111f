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
	public int width = 100;
	public int height = 100;
	public int depth;
	public override float alpha { get { return color.a; } set { color.a = value; } }
	public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UIAtlas : MonoBehaviour
{
	public List<string> spriteList = new List<string>();
}

public class UISprite : UIWidget
{
	public string spriteName = string.Empty;
	public UIAtlas atlas;
	public bool pixelPerfect { get; private set; }
	public override void MakePixelPerfect() { pixelPerfect = true; }
}

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;
}

public class UIButton : MonoBehaviour
{
	public static UIButton current;
	bool mIsEnabled = true;
	// A disabled button component takes no clicks either.
	public bool isEnabled { get { return enabled && mIsEnabled; } set { mIsEnabled = value; } }
	public string normalSprite = string.Empty;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		if (!isEnabled) return;
		current = this;
		EventDelegate.Execute(onClick);
		current = null;
	}
}

public class UIToggle : MonoBehaviour
{
	public static UIToggle current;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool mValue;
	public bool value
	{
		get { return mValue; }
		set
		{
			if (mValue == value) return;
			mValue = value;
			current = this;
			EventDelegate.Execute(onChange);
			current = null;
		}
	}
	void OnClick() { value = !value; }
}

public class UISlider : MonoBehaviour
{
	public static UISlider current;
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
			current = this;
			EventDelegate.Execute(onChange);
			current = null;
		}
	}
}

public class UIGrid : MonoBehaviour
{
	public float cellHeight = 100f;
	public bool repositionNow;
	// Lays the active children out top to bottom, one cell apart.
	public void Reposition()
	{
		int i = 0;
		foreach (Transform child in transform)
			if (child.gameObject.activeSelf) child.localPosition = new Vector3(0, -cellHeight * i++, 0);
		repositionNow = false;
	}
}

public class UIPanel : UIRect
{
	public Vector2 clipOffset;
	public int depth;
}

public class UIScrollView : MonoBehaviour
{
	public void ResetPosition() { }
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
