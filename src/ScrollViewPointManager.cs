/*
 * Builds a row of page dots, one per child of grid, and highlights the dot for the page index of
 * the linked ScrollRectDoTween. Start creates the dots as children of this object. Update swaps
 * their sprites every frame. SetColor marks the current dot with colours instead of sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollViewPointManager : MonoBehaviour
{
    public Transform grid;
    private int count;
    private float y;
    private int start;
    public ScrollRectDoTween center;
    private RectTransform uiPanel;
    public int width = 20;
    public Color color_back;
    public Color color_up;
    public Sprite pointBack;
    public Sprite point;
    void Awake()
    {
        uiPanel = grid.transform.parent.GetComponent<RectTransform>();
    }
    // Use this for initialization
    void Start()
    {
        count = grid.childCount;
        float parentY = grid.parent.transform.localPosition.y;
        y = 0;
        // The row is centred on this object. With count 5 and width 20, widthGrid is 80 and start
        // is -40, so the dots sit at -40, -20, 0, 20 and 40.
        int widthGrid = (count - 1) * width;
        start = -widthGrid >> 1;
        for (int i = 0; i < count; i++)
        {
            // Each dot is created from the Resources prefab at Prefabs/point.
            GameObject go = Instantiate(Resources.Load("Prefabs/point")) as GameObject;
            go.transform.SetParent(this.transform);
            go.transform.localPosition = new Vector3(start + i * width, y, 0);
            go.transform.localScale = new Vector3(1, 1, 1);
            go.name = "point" + i;
        }
    }
    void Update()
    {
        SetPointColor();
    }

    public void SetPointColor()
    {
        float postion = grid.parent.localPosition.x;
        // page is the absolute x offset divided by the panel width minus one. An x of -601 with a
        // 600-wide panel gives 601 / 599 = 1. It only decides whether to highlight; the dot that
        // lights up is center.index.
        int page = Mathf.Abs((int)postion) / ((int)uiPanel.rect.width - 1);
        for (int i = 0; i < (this.transform.childCount); i++)
        {
            // Every dot is reset first, so at most one stays highlighted.
            transform.GetChild(i).GetComponent<Image>().sprite = pointBack;
        }
        if (page < count)
        {
            transform.GetChild(this.center.index).GetComponent<Image>().sprite = point;
        }
    }

    public void SetColor()
    {
        for (int i = 0; i < (this.transform.childCount); i++)
        {
            transform.GetChild(i).GetComponent<Image>().color = color_back;
        }
        // This is checked against count, the number of grid children read in Start.
        if (center.index < count)
        {
            transform.GetChild(this.center.index).GetComponent<Image>().color = color_up;
        }
    }
}
