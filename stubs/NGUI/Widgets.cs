// Stand-in for the NGUI UI kit's widgets, panels and controls: only the members that the game's
// scripts call. Nothing is drawn; host/'s "show" prints what would be on screen.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public int depth;
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }
}

public class UISprite : UIWidget
{
    public string spriteName = "";
    public UIAtlas atlas;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
    public Material material = new Material();
}

public class UIPanel : MonoBehaviour
{
    public int depth;
    public float alpha = 1;
}

public class UIAtlas : MonoBehaviour { }

public class UIButton : MonoBehaviour { }

public class UIProgressBar : MonoBehaviour
{
    float current;

    public float value
    {
        get { return current; }
        set { current = Mathf.Clamp01(value); }
    }
}

public class UISlider : UIProgressBar { }

public class UIToggle : MonoBehaviour
{
    public bool value;
}

/// <summary>Scales its object so that one world unit is 360 pixels of a 1280x720 screen.</summary>
public class UIRoot : MonoBehaviour
{
    void Awake() { Update(); }

    void Update()
    {
        float s = 2f / Screen.height;
        transform.localScale = new Vector3(s, s, s);
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;
    public BoolDelegate onPress;
    public BoolDelegate onHover;
    public VoidDelegate onDragOut;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = null;
        foreach (UIEventListener l in go.GetComponents<UIEventListener>()) listener = l;
        return listener ?? go.AddComponent<UIEventListener>();
    }

    /// <summary>A tap as NGUI's touch delivers it: press, release, click.</summary>
    public void Tap()
    {
        if (onPress != null) onPress(gameObject, true);
        if (onPress != null) onPress(gameObject, false);
        if (onClick != null) onClick(gameObject);
    }
}
