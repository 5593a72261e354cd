/*
 * Controls the large creature. SetSpeed makes its NavMeshAgent chase target, slowing when the
 * target lies well off its heading. Trigger contacts cost life kept on
 * Year_YinzhangContorl.instance, which also owns the health slider and UI. When life runs out it
 * plays the die animation and hides its first child after a delay. On its next enable it hands
 * over to the small creature at its own position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class Year_NianShouControl : MonoBehaviour
{
    public Transform target;

    NavMeshAgent agent;
    Animator ant;
    AudioSource myAudio;

    /// <summary>
    /// canRun turns on chasing in Update. canHit allows one hit reaction until SetSpeed or OnEnable
    /// resets it.
    /// </summary>
    bool canRun;
    bool canHit = true;

    void Awake()
    {
        agent = GetComponent<NavMeshAgent>();
        ant = GetComponent<Animator>();
        myAudio = GetComponent<AudioSource>();
    }

    private void OnEnable()
    {
        canHit = true;
        transform.GetChild(0).gameObject.SetActive(true);
        // If it is enabled with no life left, it goes straight to the small creature and
        // deactivates itself.
        if (Year_YinzhangContorl.instance.danianshouLife <= 0)
        {
            OpenXiaonianshou();
        }
    }

    void Update()
    {
        if (canRun)
        {
            Vector3 dir = transform.position - target.transform.position;
            float angle = Vector3.Angle(dir, transform.forward);
            // turnAngle is the angle between the heading and the direction to target. A target
            // dead ahead gives angle 180 and turnAngle 0 (speed 1.1); a target to the side gives
            // 90 (speed 0.2).
            float turnAngle = 180 - angle;
            agent.SetDestination(target.position);
            if (turnAngle >= 45)
            {
                agent.speed = 0.2f;
            }
            else
            {
                agent.speed = 1.1f;
            }
            // Arriving within 0.01 ends the chase: the stop trigger fires and canRun stays off
            // until the next SetSpeed.
            if (agent.remainingDistance <= 0.01f)
            {
                Debug.Log("stop");
                ant.SetTrigger("stop");
                agent.speed = 0;
                canRun = false;
            }
        }
        else if (agent.speed != 0)
        {
            // Outside a chase, the agent's speed is forced to 0.
            agent.speed = 0;
        }
    }

    public void SetSpeed()
    {
        if (Year_YinzhangContorl.instance.danianshouLife > 0)
        {
            canRun = true;
            canHit = true;
            agent.SetDestination(target.position);
        }
    }

    /// <summary>
    /// Any trigger contact halts movement; a "bianpao" tag costs 1 life, anything else costs 2.
    /// Once life is used up, contacts change nothing.
    /// </summary>
    private void OnTriggerEnter(Collider collider)
    {
        if (Year_YinzhangContorl.instance.danianshouLife <= 0) return;
        canRun = false;
        agent.speed = 0;
        myAudio.Stop();
        if (collider.gameObject.tag == "bianpao")
        {
            Year_YinzhangContorl.instance.danianshouLife--;
        }
        else
        {
            Year_YinzhangContorl.instance.danianshouLife -= 2;

        }
        if (Year_YinzhangContorl.instance.danianshouLife > 0)
        {
            AnimatorStateInfo info = ant.GetCurrentAnimatorStateInfo(0);
            // The hit reaction starts only from these three states, and at most once until canHit
            // is reset.
            if (info.IsName("idle") || info.IsName("run") || info.IsName("spawn"))
            {
                if (canHit)
                {
                    ant.SetTrigger("hit");
                    canHit = false;
                }
            }
            // The slider shows life times 0.1, so life 10 is full and 7 shows 0.7. Life 2 hit by a
            // non-bianpao contact drops to 0 and takes the die branch instead.
            Year_YinzhangContorl.instance.xuetiao.value = Year_YinzhangContorl.instance.danianshouLife * 0.1f;
        }
        else
        {
            ant.SetTrigger("die");
            Year_YinzhangContorl.instance.xuetiao.value = 0;
            Messages.ShowMessage("驯化成功！");
            Year_YinzhangContorl.instance.nianshouUI.SetActive(false);
            StartCoroutine(SetDie());
        }

    }

    IEnumerator SetDie()
    {
        canRun = false;
        agent.speed = 0;
        myAudio.Stop();
        yield return new WaitForSeconds(4.7f);
        // The first child stays visible for 4.7 s after the die trigger; OnEnable shows it again.
        transform.GetChild(0).gameObject.SetActive(false);
    }

    public void OpenXiaonianshou()
    {
        Year_YinzhangContorl.instance.xiaoNianshouUI.SetActive(true);
        Year_YinzhangContorl.instance.xiaonianshou.SetActive(true);
        // The small creature appears where this one stood, and then this one is deactivated.
        Year_YinzhangContorl.instance.xiaonianshou.transform.position = transform.position;
        transform.gameObject.SetActive(false);     
    }

    public void RandomTarget()
    {
        if (Year_YinzhangContorl.instance.danianshouLife > 0)
        {
            // Samples points in the 4 by 4 square around the world origin at y = 0 until one lies
            // at least 1 unit from this creature, then moves target there. The loop ends only on
            // an accepted point.
            Vector3 temp = new Vector3(Random.Range(-2f, 2f), 0, Random.Range(-2f, 2f));
            while (true)
            {
                if (Vector3.Distance(temp, transform.position) < 1)
                {
                    temp = new Vector3(Random.Range(-2f, 2f), 0, Random.Range(-2f, 2f));
                }
                else
                {
                    Debug.Log(Vector3.Distance(temp, transform.position));
                    target.transform.position = temp;
                    Debug.Log(target.transform.position);
                    break;
                }
            }
        }
    }

    public void ShowUI()
    {
        Year_YinzhangContorl.instance.nianshouUI.SetActive(true);
    }

    public void PlayAudio(string clipPath)
    {
        myAudio.Stop();
        myAudio.clip= Resources.Load<AudioClip>("Year/AR/Yinzhang/" + clipPath);
        // Clips load by name from Resources under Year/AR/Yinzhang. BigRun and idle loop; every
        // other clip plays once.
        if(clipPath== "BigRun"|| clipPath == "idle")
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
