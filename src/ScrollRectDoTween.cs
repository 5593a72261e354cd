using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pages a horizontal ScrollRect one child at a time. A drag moves at most one page, and then a
/// tween snaps the content into place.
/// </summary>
[RequireComponent(typeof(ScrollRect))]
public class ScrollRectDoTween : MonoBehaviour, UnityEngine.EventSystems.IBeginDragHandler, UnityEngine.EventSystems.IEndDragHandler
{

    ScrollRect scrollRect;
    Tweener tweener;
    RectTransform m_SC;
    public event System.Action<int> OnItemCentered = (a) => { };

    int width;
    Transform child;
    public float time = 0.8f;//delay time moving to next page
    public Ease ease = Ease.OutExpo;//type of easing
    public Image imgText;//content the image will change
    public Sprite[] sprite = new Sprite[] { };//the images want to appered-.-

    public float beginposition;//a variety used to record begin position when drag begin
    public float endposition;//a variety used to record end position when drag end
    public int index;//postion of pages
    public bool scaleFade = true;

    void Awake()
    {
        m_SC = GetComponent<RectTransform>();
        child = this.transform.GetChild(0);
    }
    void OnEnable()
    {
    }
    void Start()
    {

        scrollRect = GetComponent<ScrollRect>();
        // Inertia is off, so the content stays where the drag left it until the snap tween runs.
        scrollRect.inertia = false;
        Debug.Log((int)m_SC.rect.width);
        width = (int)m_SC.rect.width;
        if (scaleFade)
        {
            // A duration of 0 applies the page styling instantly on start.
            SetProperty(0);
        }
    }
    #region Touch Event
    public void OnBeginDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Stops a running snap, so the tween and the drag don't both move the content.
        if (tweener != null && tweener.IsActive())
        {
            tweener.Kill();
        }
        beginposition = scrollRect.horizontalNormalizedPosition;
    }

    /// <summary>
    /// when drag end ,if excess limit distanse, moving to the right position by a easing type.
    /// </summary>
    public void OnEndDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
        int count = scrollRect.content.childCount;

        float m_width = scrollRect.content.sizeDelta.x;
        endposition = scrollRect.horizontalNormalizedPosition;
        float offset = endposition - beginposition;
        // 0.04 is a normalized distance. index may reach count here; the check below pulls it
        // back. For example, with 5 pages at index 4, a drag gives 5, which is clamped to 4.
        if (offset > 0.04f && index < count)
        {
            index++;
        }
        else if (offset < -0.04f && index > 0)
        {
            index--;
        }
        if (index >= count)
        {
            index = count - 1;
        }

        // Assumes equal-width pages. For example, content width 2000 with 5 pages at index 2 gives
        // x = -800.
        tweener = scrollRect.content.DOAnchorPos(new Vector2(-(m_width / count) * index, 0), time).SetEase(ease);
        if (scaleFade)
        {
            SetProperty(0.5f);
        }
        if (imgText)
        {
            // sprite needs at least as many entries as there are pages, indexed by page.
            imgText.sprite = sprite[index];
        }
    }

    /// <summary>
    /// set color,just used in my project
    /// </summary>
    /// <param name="time"></param>
    void SetProperty(float time)
    {
        // The current page gets full alpha and scale 1; every other page gets 0.4 alpha and scale
        // 0.75.
        scrollRect.content.GetChild(index).GetComponent<Image>().DOFade(1, time);
        scrollRect.content.GetChild(index).DOScale(new Vector3(1f, 1f, 1f), time);
        for (int i = 0; i < scrollRect.content.childCount; i++)
        {
            if (i != index)
            {
                scrollRect.content.GetChild(i).GetComponent<Image>().DOFade(0.4f, time);
                scrollRect.content.GetChild(i).DOScale(new Vector3(0.75f, 0.75f, 0.75f), time);
            }
        }
    }


    public void Set(string i)
    {
        Debug.Log(i);
    }

    /// <summary>
    /// Only the index and position return to page 0. Page styling and imgText keep their last state
    /// until the next drag ends.
    /// </summary>
    public void Reset()
    {
        index = 0;
        tweener = scrollRect.content.DOAnchorPos(new Vector2(0, 0), time).SetEase(ease);
    }
    #endregion

    /// <summary>
    /// Get or set the scroll position as a value between 0 and 1, with 0 being at the left (or bottom) and 1 being at the right (or top).
    /// </summary>
    float ScrollValue
    {
        // The horizontal axis wins whenever horizontal scrolling is enabled.
        get { return scrollRect.horizontal ? scrollRect.horizontalNormalizedPosition : scrollRect.verticalNormalizedPosition; }
        set
        {
            if (scrollRect.horizontal) scrollRect.horizontalNormalizedPosition = value;
            else scrollRect.verticalNormalizedPosition = value;
        }
    }
}
