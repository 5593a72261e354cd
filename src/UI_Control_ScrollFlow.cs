using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Carousel of its child items. Each item keeps its offset v from the centre in item steps; its
/// position, alpha and scale are worked out here from v.
/// </summary>
public class UI_Control_ScrollFlow : MonoBehaviour, IDragHandler
{
    public float spacing = 300f;//相邻两项的距离
    public float minAlpha = 0.3f;
    public float minScale = 0.6f;

    public List<UI_Control_ScrollFlow_Item> items = new List<UI_Control_ScrollFlow_Item>();

    /// <summary>
    /// Inits every child item and lays it out by its index: the first item in the centre.
    /// </summary>
    public void Refresh()
    {
        items.Clear();
        for (int i = 0; i < transform.childCount; i++)
        {
            UI_Control_ScrollFlow_Item item = transform.GetChild(i).GetComponent<UI_Control_ScrollFlow_Item>();
            item.Init(this);
            item.v = 0;
            item.Drag(i);
            items.Add(item);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        for (int i = 0; i < items.Count; i++)
        {
            items[i].Drag(eventData.delta.x / spacing);
        }
    }

    public float GetPosition(float v)
    {
        return v * spacing;
    }

    public float GetApa(float v)
    {
        return Mathf.Lerp(1f, minAlpha, Mathf.Abs(v));
    }

    public float GetScale(float v)
    {
        return Mathf.Lerp(1f, minScale, Mathf.Abs(v));
    }
}
