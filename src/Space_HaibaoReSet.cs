/*
 * Runs setup each time this object is enabled. Outside the down mode it shows the down button,
 * clears and re-enables every body's trail, and sets this object's SetTimeScale to 2; in the down
 * mode it hides the button. The close button calls the manager's reset only while this object is
 * enabled, and disabling it restores time scale 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class Space_HaibaoReSet : MonoBehaviour
{
    public Button closeBtn;
    public GameObject downBtn;
    private void OnEnable()
    {
        if (!Space_HaibaoManager.instance.isDown)
        {
            downBtn.SetActive(true);
            for (int i = 0; i < Space_HaibaoManager.instance.stars.Length; i++)
            {
                //开启轨迹渲染器
                TrailRenderer trail = Space_HaibaoManager.instance.stars[i].GetComponent<TrailRenderer>();
                if (trail)
                {
                    trail.Clear();
                    trail.enabled = true;
                }

            }
            //重置隐藏行星时间
            transform.GetComponent<SetTimeScale>().timeScale = 2;
        }
        else
        {
            downBtn.SetActive(false);
        }
        closeBtn.onClick.AddListener(Space_HaibaoManager.instance.ReSetTaiyangxi);
    }

    // Use this for initialization
    private void Start()
    {
    }

    private void OnDisable()
    {
        transform.GetComponent<SetTimeScale>().timeScale = 1;
        closeBtn.onClick.RemoveListener(Space_HaibaoManager.instance.ReSetTaiyangxi);
    }
}
