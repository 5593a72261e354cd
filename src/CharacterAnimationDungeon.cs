using UnityEngine;

public class CharacterAnimationDungeon : MonoBehaviour {

    Animation anim;
    public ETCJoystick joystic;
    bool moving = false;
    public Transform trs;
    bool returning;
    float angle;
    bool rotate = true;
    // Use this for initialization
    void Start () {
        // The child Animation must hold clips named walk_loop, Run, idle and Roar.
        anim = GetComponentInChildren<Animation>();
    }

    void LateUpdate()
    {
        if (ETCInput.GetAxis("Vertical") != 0 || ETCInput.GetAxis("Horizontal") != 0)
        {
            // Walks at up to 75% of the joystick's top speed and runs above that. For example,
            // nowSpeed 3 of tmSpeed 5 gives 0.6, which walks.
            if (joystic.nowSpeed / joystic.tmSpeed <= 0.75f)
            {
                anim.CrossFade("walk_loop");
            }
            else
            {
                anim.CrossFade("Run"); 
            }
            // moving records that a move clip played, so "idle" is crossfaded only once when
            // input stops.
            moving = true;

            if (trs.eulerAngles.y >= 90)
            {
            }
            if (ETCInput.GetAxis("Horizontal") > 0 || ETCInput.GetAxis("Vertical") > 0)
            {
                if (rotate)
                {
                }
            }
            if (ETCInput.GetAxis("Horizontal") < 0 || ETCInput.GetAxis("Vertical") < 0)
            {
                 if (rotate)
                {
                }
                
            }

        }
        if (ETCInput.GetAxis("Vertical") == 0 && ETCInput.GetAxis("Horizontal") == 0 && moving == true)
        {

            anim.CrossFade("idle");
            moving = false;
        }
        if (ETCInput.GetButtonDown("Roar"))
        {

            anim.CrossFade("Roar");
           
        }
     
    }


    void Update()
    {
        if (returning)
        {
            // Once Return runs, returning stays set. The object turns toward the world origin at a
            // rate of 0.5 × deltaTime and moves forward 60 units per second.
            trs.rotation = Quaternion.Slerp(trs.rotation, Quaternion.LookRotation(Vector3.zero-trs.position), 0.5f * Time.deltaTime);
            trs.Translate(Vector3.forward * Time.deltaTime * 60f);
        }
        
    }
    /// <summary>
    /// Starts the run back toward the world origin, which Update carries out.
    /// </summary>
    public void Return()
    {
        anim.CrossFade("Run");
        angle = Vector3.Angle(new Vector3(0, 0, 0) - trs.position, trs.forward);
        returning = true;
    }
}
