/*
 * Places, fades and scales one item of a scroll flow. Init caches the components and the base
 * color. Each Drag then adds an offset to v and asks the parent for the x position, alpha and
 * scale at that value.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Umeng;

public class UI_Control_ScrollFlow_Item : MonoBehaviour
{
    private UI_Control_ScrollFlow parent;//父容器组件

    [HideInInspector]
    public RectTransform rect;//组件内容组件

    public UnityEngine.UI.Image img;
    public Sprite text;
    
    public float v;//当前配置信息

    public Vector3 p, s;//缩放控制

    public float sv;//缩放控制

    private Color color;

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="_parent"></param>
    public void Init(UI_Control_ScrollFlow _parent)
    {
        rect = GetComponent<RectTransform>();

        img = GetComponent<UnityEngine.UI.Image>();
        
        parent = _parent;

        color = img.color;
    }

    /// <summary>
    /// 通过外力拖动
    /// </summary>
    /// <param name="value"></param>
    public void Drag(float value)
    {
        // v accumulates, so the item's position depends on the sum of all drags so far.
        v += value;

        p = rect.localPosition;

        p.x = parent.GetPosition(v);

        rect.localPosition = p;

        color.a = parent.GetApa(v);

        img.color = color;

        // A child named "lock" must exist, and it gets the same alpha as the item.
        transform.Find("lock").GetComponent<UnityEngine.UI.Image>().color = color;

        sv = parent.GetScale(v);

        s.x = sv;

        s.y = sv;

        // Only x and y follow the parent's scale; z stays at 1.
        s.z = 1f;

        rect.localScale = s;
    }
}
