/*
 * Drives a chasing enemy. A NavMeshAgent follows the player, while a shared state on
 * DinoGameManager (Run, Eat, Frozen, Lost) decides what contacts do. It starts paused; Resume runs
 * a three-second countdown before enabling the agent and the joystick. Touching the player stops
 * the agent and deals one hit per 1.9-second contact cycle until health is zero. Frozen encases it
 * in ice for about three seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.AI;
using DG.Tweening;
public class EnemyAI : MonoBehaviour {

    public Transform target_player;
    public GameObject ice;
    public ETCJoystick joystick;


    Player player;
    Animator ant;
    NavMeshAgent agent;

    MeshRenderer ice_mesh;

    /// <summary>
    /// Original agent speed, cached in Start before Pause zeroes it; every resume path restores
    /// from this.
    /// </summary>
    float agentSpeed;
    /// <summary>
    /// Contact time in the current hit cycle; not cleared on exit, so a new contact continues the
    /// cycle where it stopped.
    /// </summary>
    float nowTime;
    bool hitReady = true;
    void Awake () {
        player = target_player.GetComponent<Player>();
        ant = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();
        ice_mesh = ice.GetComponent<MeshRenderer>();
    }

    private void OnEnable()
    {
        joystick.lerpRotation = false;
    }

    private void OnDisable()
    {
        joystick.lerpRotation = true;
    }

    void Start () {
        agentSpeed = agent.speed;
        Pause();
    }
	
	void Update () {
        // No path is requested while the agent is disabled.
        if(agent.enabled){
            agent.SetDestination(target_player.position);
        }
	}

    public void IdleSelf()
    {
        agent.speed = 0;
    }

    public void Frozen()
    {
        StartCoroutine(IEForzen());
    }

    IEnumerator IEForzen()
    {
        DinoGameManager.instance.dinoState = DinoState.Frozen;
        ant.SetTrigger("pause");
        yield return new WaitForEndOfFrame();
        
        agent.speed = 0;
        ice_mesh.gameObject.SetActive(true);
        // Kills any running fade on the ice material, so a new freeze is not fighting a pending
        // unfreeze tween.
        ice_mesh.material.DOKill();
        ice_mesh.material.DOFade(1, 0.5f).OnComplete(UnFrozen);       
    }

    public void UnFrozen()
    {
        // Ice holds for 2 seconds and then fades out over 0.5 seconds; with the 0.5-second fade
        // in, a freeze lasts about 3 seconds before Run resumes.
        ice_mesh.material.DOFade(0, 0.5f).SetDelay(2).OnComplete(()=>{
            ant.SetTrigger("resume");
            agent.speed = agentSpeed;
            ice_mesh.gameObject.SetActive(false);
            DinoGameManager.instance.dinoState = DinoState.Run;
        });
    }

    void OnTriggerEnter(Collider collider)
    {
        Debug.Log(collider.gameObject.name);
        // Frozen and Lost ignore contacts; this also covers the paused start, since Pause sets
        // Frozen.
        if(DinoGameManager.instance.dinoState==DinoState.Frozen || DinoGameManager.instance.dinoState == DinoState.Lost){
            return;
        }

        if(player.Blood<=0)
        {
            DinoGameManager.instance.dinoState = DinoState.Lost;
            agent.speed = 0;
            return;
        }

        if (collider.gameObject.name == "Player")
        {
            Debug.Log(collider.gameObject.name);
            DinoGameManager.instance.dinoState = DinoState.Eat;
            ant.SetBool("Attack",true);
            agent.speed = 0;
        }
    }

    void OnTriggerStay(Collider collider)
    {
        if (collider.gameObject.name != "Player")
        {
            return;
        }

        if (DinoGameManager.instance.dinoState == DinoState.Frozen || DinoGameManager.instance.dinoState == DinoState.Lost)
        {
            return;
        }

        DinoGameManager.instance.dinoState = DinoState.Eat;
        ant.SetBool("Attack", true);
        agent.speed = 0;


        // Timing example: damage at 0.4 seconds of contact and reset at 1.9, so hits land at 0.4,
        // 2.3 and 4.2 seconds of continuous contact.
        nowTime = nowTime + Time.deltaTime;
        if (hitReady && nowTime >= 0.4f && player.Blood >= 1)
        {
            player.ReduceBlood();
            hitReady = false;
        }
        if (nowTime >= 1.9f)
        {
            hitReady = true;
            nowTime = 0;
        }

        if (player.Blood == 0)
        {
            GameOver();
        }
    }

    void OnTriggerExit(Collider collider)
    {
        // Cleared for any collider leaving, before the name check.
        ant.SetBool("Attack", false);
        if (collider.gameObject.name == "Player")
        {
            if (DinoGameManager.instance.dinoState == DinoState.Frozen || DinoGameManager.instance.dinoState == DinoState.Lost)
            {
                return;
            }

            DinoGameManager.instance.dinoState = DinoState.Run;
            agent.speed = agentSpeed;
            Debug.Log("collexit");
        }
    }

    void GameOver()
    {
        DinoGameManager.instance.dinoState = DinoState.Lost;
        ant.SetTrigger("idle");
        agent.speed = 0;
        // Unlike the Lost set in OnTriggerEnter, this also deactivates the joystick.
        joystick.activated = false;
    }

    public void Pause()
    {
        agent.speed = 0;
        ant.SetTrigger("idle");
        DinoGameManager.instance.dinoState = DinoState.Frozen;
    }

    public void Resume()
    {
        StartCoroutine(StartReady());
    }

    IEnumerator StartReady()
    {
        agent.speed = 0;
        joystick.activated = false;
        yield return new WaitForSeconds(1);
        Debug.Log("3");
        yield return new WaitForSeconds(1);
        Debug.Log("2");
        yield return new WaitForSeconds(1);
        Debug.Log("1");
        // Agent, speed, joystick and clock come back only after the three one-second waits.
        agent.enabled = true;
        agent.speed = agentSpeed;
        joystick.activated = true;
        ant.SetBool("Attack",false);
        ant.SetTrigger("start");
        DinoGameManager.instance.clock.IsPause = false;
        DinoGameManager.instance.dinoState = DinoState.Run;
    }
}
