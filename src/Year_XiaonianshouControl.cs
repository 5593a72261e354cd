/*
 * Animates the small creature from a joystick. LateUpdate reads the animator state each frame,
 * locks the joystick during the rest states, and feeds joystick speed and turn into blend
 * parameters. Return walks the creature back to its parent when it has strayed. ChangeAction and
 * SetIdle drive the idle-variation parameters.
 */
using DG.Tweening;
using UnityEngine;

public class Year_XiaonianshouControl : MonoBehaviour
{
    Animator ant;
    AnimatorStateInfo info;
    AudioSource myAudio;
    bool retruning;
    float angle;
    public ETCJoystick joystic;

    int count;

    bool joysticEnable = true;

    public float scale = 1;
    // Use this for initialization
    void Start()
    {
        ant = GetComponent<Animator>();
        myAudio = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void LateUpdate()
    {
        info = ant.GetCurrentAnimatorStateInfo(0);

        if (joysticEnable)
        {
            // Locking happens only while joysticEnable is set, so Return can keep the joystick off
            // for its whole walk.
            if (info.IsName("rest01") || info.IsName("rest02") || info.IsName("rest03") || info.IsName("rest04"))
            {
                joystic.activated = false;
            }
            else
            {
                joystic.activated = true;
            }
        }


        if (joystic.axisX.axisValue != 0 || joystic.axisY.axisValue != 0)
        {
            // The ratio of nowSpeed to tmSpeed drives the walk-to-run blend: 3 over 6 gives 0.5.
            float blend = joystic.nowSpeed / joystic.tmSpeed;
            Debug.Log("blend:" + blend);
            ant.SetFloat("Blend_walk-run", blend);
            ant.SetFloat("Turn_left-right", joystic.ff / 180);
        }

        // The retruning check keeps the blend at 1 while Return walks home with the stick idle.
        if (joystic.axisX.axisValue == 0 && joystic.axisY.axisValue == 0 && !retruning)
        {
            ant.SetFloat("Blend_walk-run", 0);

        }

    }
    public void Return()
    {
        joysticEnable = false;
        joystic.activated = false;
        Debug.Log(transform.localPosition);
        // Strayed means local x or z is at least 1 away from zero. Inside that square, control is
        // handed back at once.
        if (transform.localPosition.z >= 1 || transform.localPosition.z <= -1 || transform.localPosition.x >= 1 || transform.localPosition.x <= -1)
        {
            retruning = true;
            ant.SetFloat("Blend_walk-run", 1);
            Vector3 targeDir = transform.parent.position - transform.position;
            Vector3 forward = transform.forward;
            angle = Vector3.Angle(targeDir, forward);
            transform.DORotateQuaternion(Quaternion.LookRotation(transform.parent.position - transform.position), 2);
            float dis = Vector3.Distance(transform.position, transform.parent.position);
            // The move starts after 1 s, during the 2 s turn, and lasts distance times 0.5 divided
            // by scale: distance 3 with scale 1 takes 1.5 s. Completion restores joystick control
            // and the idle blend.
            transform.DOMove(transform.parent.position, dis * 0.5f / scale).SetEase(Ease.Linear).SetDelay(1).OnComplete(() =>
            {
                retruning = false;
                joysticEnable = true;
                joystic.activated = true;
                ant.SetFloat("Blend_walk-run", 0);
            });
        }
        else
        {
            joysticEnable = true;
            joystic.activated = true;
        }
    }
    public void ChangeAction()
    {
        info = ant.GetCurrentAnimatorStateInfo(0);
        if (info.IsName("idle"))
        {
            // Each call made in idle steps count through 1 to 4 and wraps: 4 becomes 5 and is set
            // back to 1. In other states the old count is sent again.
            count++;
            if (count > 4)
            {
                count = 1;
            }
        }
        ant.SetInteger("count", count);

        ant.SetInteger("idle", 1);
    }

    public void SetIdle()
    {
        ant.SetInteger("idle", 0);
    }
    public void PlayAudio(string clipPath)
    {
        // Pauses rather than stops before swapping the clip; SmallRun and idle loop.
        myAudio.Pause();
        myAudio.clip = Resources.Load<AudioClip>("Year/AR/Yinzhang/" + clipPath);
        if (clipPath == "SmallRun" || clipPath == "idle")
        {
            myAudio.loop = true;
        }
        else
        {
            myAudio.loop = false;
        }
        myAudio.Play();
    }
}
