/*
 * Drives a dinosaur model from an ETC joystick and UI buttons. Each frame it feeds joystick speed
 * and turn into Animator parameters, and it blocks the joystick while roar, spawn or food states
 * play. The buttons set the roar and food parameters and scale the model between 0.2 and 100, with
 * joystick top speed kept at scale times 15. Return tweens the model back to its parent, and the
 * retruning and joysticEnable flags stop the per-frame logic from overriding that walk until the
 * tween completes.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
public class BaoLongAnimationManager : MonoBehaviour
{
    public Animator ant_baolong;
    public ETCJoystick joystic;
    public float scale = 1;

    private bool canScale = true;
    private float tmpScale;
    private bool chooseRoar;
    private AnimatorStateInfo info;
    private bool retruning = false;
    private float angle;
    private bool joysticEnable = true;

    void Awake()
    {
        // Keeps the inspector scale so ZeroTransform can restore it each time the object is
        // enabled.
        tmpScale = scale;
    }

    void Start()
    {
    }

    private void OnEnable()
    {
        ZeroTransform();
    }

    //每次进入时执行
    public void ZeroTransform()
    {
        transform.localPosition = new Vector3(0f, 0f, 0f);
        transform.localRotation = Quaternion.Euler(0f, 180f, 0f);

        scale=  tmpScale;
        // Top speed follows scale, e.g. scale 1 gives 15, so the walk-run blend stays relative to
        // the model's size.
        joystic.tmSpeed = scale * 15;
        transform.localScale = new Vector3(scale, scale, scale);
    }

    private void LateUpdate()
    {
         info = ant_baolong.GetCurrentAnimatorStateInfo(0);


        // Skipped during Return, so the walk back cannot hand the joystick back halfway.
        if (joysticEnable)
        {
            if ( info.IsName("roar1") || info.IsName("roar2") || info.IsName("spawn") ||info.IsName("food"))
            {
                 joystic.activated = false;
            }
            else
            {
                 joystic.activated = true;
            }
         }

        if (    joystic.axisX.axisValue != 0  || joystic.axisY.axisValue != 0)
        {
            // The blend is current speed over top speed, e.g. 7.5 of 15 gives 0.5; the turn value
            // divides joystic.ff by 180.
            float blend = joystic.nowSpeed / joystic.tmSpeed;
            Debug.Log("blend:" + blend);
            ant_baolong.SetFloat("Blend_walk-run", blend);
            ant_baolong.SetFloat("Turn_left-right", joystic.ff/180);
        }


        // With the stick centred the blend drops to 0, except during Return, which holds it at 1
        // until its tween ends.
        if (joystic.axisX.axisValue==0 && joystic.axisY.axisValue==0 && !retruning)
        {
            ant_baolong.SetFloat("Blend_walk-run", 0);
        }
    }

    //点击吼叫按钮1
    public void Button_RoarDown()
    {
        if (!retruning && info.IsName("idle"))
        {
            // Alternates variants: chooseRoar starts false, so the first press sets 2 and the next
            // sets 1.
            if (chooseRoar)
            {
                ant_baolong.SetInteger("Button_Roar", 1);
            }
            else
            {
                ant_baolong.SetInteger("Button_Roar", 2);
            }
            chooseRoar = !chooseRoar;
        }
    }
    public void Button_RoarUp()
    {
        if (!retruning)
        {
            ant_baolong.SetInteger("Button_Roar", 0);
            

        }

    }

    //拍拍回家
    public void Button_BackHome()
    {
         Return();
    }

    //舔舔食物
    public void Button_FoodDown()
    {
       if(info.IsName("idle"))
	    {
            ant_baolong.SetBool("Food",true);
        }
    }

    public void Button_FoodUp()
    {
		ant_baolong.SetBool("Food",false);
    }


   
    IEnumerator IEFood()
    {
         if (info.IsName("idle"))
            ant_baolong.SetBool("Food", true);
         yield return new WaitForSeconds(.1f);
         ant_baolong.SetBool("Food", false);

    }


    //放大
    public void Button_FangDa()
    {
        // Each press adds 0.04; once scale has passed 99, the next press snaps it to 100.
        if (scale < 99)
            scale += .04f;      
        else
            scale = 100f;

        joystic.tmSpeed = scale * 15;
        transform.localScale = new Vector3(scale, scale, scale);

    }

    //缩小
    public void Button_SuoXiao()
    {
        // Each press subtracts 0.04, with a floor of 0.2, e.g. 0.22 becomes 0.2.
        scale = Mathf.Max(0.2f, scale - .04f);

        joystic.tmSpeed = scale * 15;
        transform.localScale = new Vector3(scale, scale, scale);
    }


    public void Return()
    {
        //返回初始位置
        joysticEnable = false;
        joystic.activated = false;
        Debug.Log(transform.localPosition);
        // Within one unit of the origin on x and z the model counts as home, so control is given
        // back at once and no tween starts.
        if (transform.localPosition.z < 1 && transform.localPosition.z >  -1 && transform.localPosition.x<1 && transform.localPosition.x > -1)
        {
            joysticEnable = true;
            joystic.activated = true;
            return;
        }
        retruning = true;
        ant_baolong.SetFloat("Blend_walk-run", 1);


        //计算相差的角度
        Vector3 playerDir = transform.parent.position - transform.position;
        Vector3 worldInitionPos = transform.forward;
        angle = Vector3.Angle(playerDir, worldInitionPos);


        //拍拍回家  计算角度差
        transform.DORotateQuaternion(Quaternion.LookRotation(transform.parent.position - transform.position), 2f);
        float dis = Vector3.Distance(transform.position, transform.parent.position);
        transform.DOMove(transform.parent.position, dis*0.07f/scale).SetEase(Ease.Linear).SetDelay(1f).OnComplete(delegate
        {

            retruning = false;
            joysticEnable = true;
            joystic.activated = true;
            ant_baolong.SetFloat("Blend_walk-run", 0);
            return;
        }
            
            );

       


    }
}
