/*
 * Steps a clicked model through numbered Animator states. A click on this object's collider while
 * the Animator is idle moves state through 1 to count, with count read from the Animator's count
 * parameter, and turns the collider off. Outside idle, state is set back to 0. While idle, an
 * optional ClickTip on this object shows its tip until a click has been recorded.
 */
using UnityEngine;




//添加组件后就验证碰撞体，没有碰撞体组件还会自动添加
[RequireComponent(typeof(Collider))]
public class ColliderChangeAnimation : MonoBehaviour
{
    public Animator ant;

    public bool enableTime = false; //点击之后时间累加

    private float time = 0;
    private int count;

    private int now = 0;    //当前动画

    private bool canClick = true;

    //UI提示点击动画的组件
    private ClickTip clickTip;
    private AnimatorStateInfo info;
    

    void Awake()
    {
        clickTip = GetComponent<ClickTip>();
    }

    void Start()
    {
        count = ant.GetInteger("count");

    }


    private void OnEnable()
    {
        // Restarts the cycle, so the first click after re-enabling plays state 1.
        now = 0;
    }

    // Update is called once per frame
    void Update()
    {
        info = ant.GetCurrentAnimatorStateInfo(0);
        //非idle动画时，动画state置0
        if (!info.IsName("idle"))
        {
            ant.SetInteger("state", 0);
            canClick = true;
        }
       //是idle动画时，显示点击提示
       else
           {
                if (clickTip)
                {
                //UI点击未存储时，显示点击动画

                
                   if(!PlayerPrefs.HasKey("click"+this.gameObject.name))
                        clickTip.clickTip.SetActive(true);
                }
           }
    

        if (Input.GetMouseButtonDown(0) && info.IsName("idle"))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            //射线撞击
            if (Physics.Raycast(ray, out RaycastHit hit))
            {
                // The match is by name, so any collider with this object's name counts as a hit.
                if (hit.collider.name == this.gameObject.name)
                {
                  
                    time = 0;
                    //动画循环添加
                    if (now < count)
                        now++;
                    else
                        now = 1;

                    GetComponent<Collider>().enabled = false;
                    ant.SetInteger("state", now);


                }
            }
            // Any click while idle records the tip as seen, even one that misses this object.
            if(clickTip )
                clickTip.MouseDown();
            
        }

        // time is reset to 0 on each hit, so the Animator receives seconds since the last click.
        if (enableTime)
        {
            time += Time.deltaTime;
            ant.SetFloat("time", time);
        }
    }
}
