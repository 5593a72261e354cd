/*
 * Runs a cabin scene with two video players, a light toggle, player moves between windows and a VR
 * mode switch. The explain and docking buttons each hide themselves and open their clip. The
 * finish callbacks then reveal masks and the docking button. After the explain clip ends, Update
 * enables or disables colliders according to which of three fixed x positions the player sits at.
 */
using UnityEngine;
using DG.Tweening;
using RenderHeads.Media.AVProVideo;
using UnityEngine.UI;

public class Space_ZCController : MonoBehaviour {
    public MediaPlayer explainMovie;
    public MediaPlayer dockingMovie;

    public Button explainBtn;
    public Button dockingBtn;
    public GameObject zcLight;

    public Material mat;
    public GameObject player;

    public MojingVRHead mojing;

    public GameObject[] colliders;
    public GameObject[] targets;

    public GameObject leftMask;
    public GameObject rightMask;

    /// <summary>
    /// Set once the explain video finishes; before that, Update leaves colliders untouched.
    /// </summary>
    private bool isExplain;
    /// <summary>
    /// True while the player is at the centre spot; it selects 5 second rather than 10 second
    /// moves.
    /// </summary>
    private bool origin = true;
    private string defaultPath = "Movies/Spaces/StartInfo/ZuoCang/PM1.mp4";
    private string explainPath = "Movies/Spaces/StartInfo/ZuoCang/Explain.mp4";
    private string defaultPath1 = "Movies/Spaces/StartInfo/ZuoCang/PM3.mp4";
    private string dockingPath = "Movies/Spaces/StartInfo/ZuoCang/Docking.mp4";

    private bool lightOn = true;
    private float strength = 25f;
    void Start () {
        // Both players report every event to these callbacks, and each callback acts only on
        // FinishedPlaying.
        explainMovie.Events.AddListener(ExplainMovieEvent);
        dockingMovie.Events.AddListener(DockingMovieEvent);
    }
	
	void Update () {
        if (isExplain)
        {
            // The exact comparison means colliders switch only when the player sits exactly at x
            // 9.5, -9.5 or 0, the x values PlayerMove targets; at any other x, all colliders are
            // off.
            if (player.transform.position.x == 9.5f || player.transform.position.x == -9.5f || player.transform.position.x == 0)
            {

                // At each spot every collider is enabled and then the one for the current spot is
                // disabled: x 9.5 turns off index 2, x -9.5 index 1 and x 0 index 0. colliders
                // therefore needs at least three entries.
                if (player.transform.position.x == 9.5f)
                {
                    for (int i = 0; i < colliders.Length; i++)
                    {
                        colliders[i].GetComponent<Collider>().enabled = true;
                    }

                    colliders[2].GetComponent<Collider>().enabled = false;
                }

                if (player.transform.position.x == -9.5f)
                {
                    for (int i = 0; i < colliders.Length; i++)
                    {
                        colliders[i].GetComponent<Collider>().enabled = true;
                    }

                    colliders[1].GetComponent<Collider>().enabled = false;
                }

                if (player.transform.position.x == 0)
                {
                    for (int i = 0; i < colliders.Length; i++)
                    {
                        colliders[i].GetComponent<Collider>().enabled = true;
                    }

                    colliders[0].GetComponent<Collider>().enabled = false;
                }
            }
            else
            {
                for (int i = 0; i < colliders.Length; i++)
                {
                    colliders[i].GetComponent<Collider>().enabled = false;
                }
            }
        }
	}

    public void ExplainBtnOnClick()
    {
        explainBtn.gameObject.SetActive(false);
        explainMovie.Control.CloseVideo();
        // Closing first releases any clip already open, the true argument starts playback once the
        // clip opens, and looping is off so the finish event can drive the next step.
        explainMovie.OpenVideoFromFile(MediaPlayer.FileLocation.RelativeToStreamingAssetsFolder, explainPath, true);
        explainMovie.Control.SetLooping(false);
    }

    public void DockingBtnOnClick()
    {
        dockingBtn.gameObject.SetActive(false);
        dockingMovie.Control.CloseVideo();
        dockingMovie.OpenVideoFromFile(MediaPlayer.FileLocation.RelativeToStreamingAssetsFolder, dockingPath, true);
        dockingMovie.Control.SetLooping(false);
    }

    private void ExplainMovieEvent(MediaPlayer mp,MediaPlayerEvent.EventType et, ErrorCode errorCode)
    {
        if (et == MediaPlayerEvent.EventType.FinishedPlaying)
        {
            // The end of the explain clip unlocks the docking step. It shows the docking button,
            // shows the left mask and hides the right one, hides the explain player, and enables
            // every collider until Update takes over.
            dockingBtn.gameObject.SetActive(true);
            leftMask.SetActive(true);
            rightMask.SetActive(false);
            explainMovie.gameObject.SetActive(false);
            isExplain = true;
            for (int i = 0; i < colliders.Length; i++)
            {
                colliders[i].GetComponent<Collider>().enabled = true;
            }
        }
    }

    private void DockingMovieEvent(MediaPlayer mp, MediaPlayerEvent.EventType et, ErrorCode errorCode)
    {
        if(et== MediaPlayerEvent.EventType.FinishedPlaying)
        {
            rightMask.SetActive(true);
            dockingMovie.gameObject.SetActive(false);
        }
    }

    public void LightBtnOnClick()
    {
        // lightOn and the Animator's ON flag are inverse. A click while lightOn is true sets ON
        // true and white emission, then clears lightOn; the next click sets ON false with 0.4 grey
        // emission.
        if (!lightOn)
        {
            zcLight.GetComponent<Animator>().SetBool("ON", false);
            mat.SetColor("_EmissionColor", new Color(.4f,.4f,.4f));
            lightOn = true;
        }
        else
        {
            zcLight.GetComponent<Animator>().SetBool("ON", true);
            mat.SetColor("_EmissionColor", new Color(1f, 1f, 1f));
            lightOn = false;
        }
    }

    public void ComeWindow(bool direction)
    {
        // The first move from the centre takes 5 seconds and clears origin; window-to-window moves
        // take 10 seconds. direction true targets x -9.5 and false targets x 9.5.
        if (origin)
        {
            origin = false;
            if (direction)
            {
                PlayerMove(new Vector3(-9.5f, -1.5f, -2f), 5f);
            }
            else
            {
                PlayerMove(new Vector3(9.5f, -1.5f, -2f), 5f);
            }
            
        }
        else
        {
            if (direction)
            {
                PlayerMove(new Vector3(-9.5f, -1.5f, -2f), 10f);
            }
            else
            {
                PlayerMove(new Vector3(9.5f, -1.5f, -2f), 10f);
            }
        }
    }

    public void ComeBackOnClick()
    {
        // Returning to (0, 0, -1) puts x at 0, the spot Update pairs with collider 0.
        PlayerMove(new Vector3(0, 0, -1f), 5f);
        origin = true;
    }

    private void PlayerMove(Vector3 pos,float time)
    {
       // A move still running is killed first, so the latest click decides where the player ends.
       player.transform.DOKill();
       player.transform.DOMove(pos, time).SetEase(Ease.Linear);
    }

    public void Change()
    {
        if (mojing.VRModeEnabled)
        {
            mojing.VRModeEnabled = false;
        }
        else
        {
            mojing.VRModeEnabled = true;
        }
    }

    public void ShowTargets(int num)
    {
        // Leaves exactly one target shown: all are hidden, then index num is shown; a num outside
        // the array throws.
        for (int i = 0; i < targets.Length; i++)
        {
            targets[i].SetActive(false);
        }
        targets[num].SetActive(true);
    }

    public void HideTargets(int num)
    {
        targets[num].SetActive(false);
    }

    public void CloseMovie()
    {
        explainMovie.Control.CloseVideo();
        dockingMovie.Control.CloseVideo();
        Messages.ShowMessage("正在加载...");
    }
}
