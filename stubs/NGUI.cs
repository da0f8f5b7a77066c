// Stand-in for the NGUI widgets (global namespace, as src/ uses them), written from what src/
// calls. Not NGUI; see README.md.
using UnityEngine;

public class UIDrawCall
{
    public enum Clipping { None, SoftClip }

    public int renderQueue;
}

public class UIWidget : MonoBehaviour
{
    /// <summary>Set by the host: the draw call this widget is batched into.</summary>
    public UIDrawCall drawCall;
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
}

public class UI2DSprite : UIWidget
{
    public Sprite sprite2D;
}

public class UIToggle : MonoBehaviour
{
    public bool value;
}

/// <summary>Lays its active children out one under another, a unit apart.</summary>
public class UITable : MonoBehaviour
{
    public void Reposition()
    {
        int row = 0;
        foreach (Transform child in transform.children)
        {
            if (child.gameObject.activeSelf) child.localPosition = new Vector3(0, -row++, 0);
        }
    }
}

public class UIPanel : MonoBehaviour
{
    public UIDrawCall.Clipping clipping;
    public Transform cachedTransform { get { return transform; } }
    public GameObject cachedGameObject { get { return gameObject; } }
}

public class UIScrollView : MonoBehaviour
{
    public bool canMoveHorizontally = true;
    public bool canMoveVertically = true;
}

public class UICenterOnChild : MonoBehaviour
{
    public float springStrength = 8;

    /// <summary>Springs the panel so that the target comes to the panel's unscrolled centre.</summary>
    public void CenterOn(Transform target)
    {
        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
        if (panel == null) return;
        SpringPanel.Begin(panel.cachedGameObject, -panel.cachedTransform.InverseTransformPoint(target.position), springStrength);
    }
}

/// <summary>Eases its object's local position to the target over the next frames.</summary>
public class SpringPanel : MonoBehaviour
{
    public Vector3 target;
    public float strength = 10;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }

    void Update()
    {
        transform.localPosition = Vector3.Lerp(transform.localPosition, target, strength * Time.deltaTime);
        if (Vector3.Distance(transform.localPosition, target) < 0.001f)
        {
            transform.localPosition = target;
            enabled = false;
        }
    }
}

public static class NGUITools
{
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T found = t.GetComponent<T>();
            if (found != null) return found;
        }
        return null;
    }
}
