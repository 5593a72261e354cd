/*
 * Drives the star detail scene. Start seeds the stored energy at 10 on first run. If a star name
 * was set before the scene loaded, Start spawns that star's prefab, shows its text from the JSON
 * list, spends one energy point and hides icons to match. DoRotate turns starParent. ThrowTo flies
 * the assistant out along one curve and back along another while PlayMovieInfo opens a video.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using UnityEngine.UI;
using DG.Tweening;

public class Spaces_StarInfos
{
    public string starName { get; set; }
    public string knowledge { get; set; }
}

public class Spaces_StarInfoManager : MonoBehaviour {
    public static Spaces_StarInfoManager instance;
    /// <summary>
    /// Static, so it outlives scene loads; GetInfos adds each name only once and keeps the first
    /// entry for a duplicate name.
    /// </summary>
    public static Dictionary<string, Spaces_StarInfos> dic_star=new Dictionary<string, Spaces_StarInfos>();

    public Text text_knowledge;
    public Transform eneryParent;
    public Transform starParent;
    public GameObject assistant;

    public RenderHeads.Media.AVProVideo.MediaPlayer mediaPlayer;
    /// <summary>
    /// Spaces_VRManager.LerpToStar sets this to the clicked object's name, which must match a
    /// prefab under Prefabs/Spaces/Stars.
    /// </summary>
    public static string starName;
    private string tmpPath;
    void Awake()
    {
        instance = this;
    }
	// Use this for initialization

    void Start()
    {
        // Without this line, GetInt would return 0 for the missing key on first run.
        if (!PlayerPrefs.HasKey("Spaces_Energy"))
            PlayerPrefs.SetInt("Spaces_Energy", 10);

        if(!string.IsNullOrEmpty(starName))
        {
            Debug.Log(starName);
            GameObject star = Instantiate(Resources.Load("Prefabs/Spaces/Stars/" + starName)) as GameObject;
            star.transform.SetParent(starParent);
            GetInfos(starName);
            // The point is spent before reading, so the icons already reflect this visit; entering
            // at 0 leaves 0.
            SetEnergy(-1);
            int energy = GetEnergy();
            for(int i=0;i< eneryParent.childCount;i++)
            {
                // Hides the first childCount − energy icons: with 10 icons and energy 7, children
                // 0–2 are hidden and 3–9 stay as they were.
                if (i < eneryParent.childCount - energy)
                    eneryParent.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    public static int GetEnergy()
    {
        return PlayerPrefs.GetInt("Spaces_Energy");
    }
    /// <summary>
    /// Adds change to the stored energy and clamps the result to 0..10, so 9 + 3 stores 10 and
    /// 0 - 1 stores 0.
    /// </summary>
    public static void SetEnergy(int change)
    {
        int energy = PlayerPrefs.GetInt("Spaces_Energy") + change;
        if(energy<0)
        {
            energy = 0;
        }
        if (energy > 10)
        {
            energy = 10;
        }
        PlayerPrefs.SetInt("Spaces_Energy",energy);
    }

    private void GetInfos(string starName)
    {
        TextAsset ta = Resources.Load("Texts/Spaces/StarInfos") as TextAsset;
        JsonData jd= JsonMapper.ToObject(ta.text);
        for (int i = 0; i < jd["stars"].Count;i++)
        {
            string name = (string)jd["stars"][i]["name"];
            string knowledge = (string)jd["stars"][i]["knowledge"];
            if(!dic_star.ContainsKey(name))
            {
                Spaces_StarInfos ssi = new Spaces_StarInfos();
                ssi.starName = name;
                ssi.knowledge = knowledge;
                dic_star.Add(name, ssi);
            }
        }
        // A name that is absent from the JSON makes the Dictionary indexer throw
        // KeyNotFoundException.
        text_knowledge.text = dic_star[starName].knowledge;
    }

    public void DoRotate(bool ifLeft)
    {
        // Adds ±30° to the current Y angle over 0.6 s; a call made mid-tween starts from the angle
        // reached so far.
        if (ifLeft)
            starParent.DORotate(starParent.eulerAngles + new Vector3(0, 30, 0), 0.6f);
        else
            starParent.DORotate(starParent.eulerAngles + new Vector3(0, -30, 0), 0.6f);
    }

    public void ThrowTo(Vector3 v3,float time,string path)
    {
        // Start.
        Vector3[] path1 =new Vector3[3];
        path1[0] = assistant.transform.position;
        path1[1] = new Vector3(0.5211825f, 0.5677016f, -1.766247f);
        path1[2] = v3;
        assistant.transform.DOPath(path1, 2f, PathType.CatmullRom, PathMode.Full3D, 10, null).SetAutoKill().SetLookAt(new Vector3(0f, 0f, 0f));

        // The return leg waits for this 2.2 s shrink to finish, which takes longer than the 2 s
        // outbound path. It then jumps to path2[0] and, after time seconds, follows path2 and
        // regrows to scale 1. The video opens at once, without that delay.
        assistant.transform.DOScale(new Vector3(0.001f, 0.001f, 0.001f), 2.2f).SetAutoKill().OnComplete(()=> {
            
            Vector3[] path2 = new Vector3[3];
            path2[0] = new Vector3(0.4285603f, -0.1471621f, 1.502153f);
            path2[1] = new Vector3(1.643061f, -1.198249f, -0.3735819f);
            path2[2] = new Vector3(0.908f, -0.574f, -2.357f);
            assistant.transform.position = path2[0];
            
            assistant.transform.DOPath(path2, 2f, PathType.CatmullRom, PathMode.Full3D, 10, null).SetAutoKill().SetLookAt(new Vector3(0f, 0f, -2.92f)).SetDelay(time);

            assistant.transform.DOScale(new Vector3(1f, 1f, 1f), 2f).SetAutoKill().SetDelay(time);
            PlayMovieInfo(path);
        });
        

        
    }

    public void PlayMovieInfo(string path)
    {
        if(mediaPlayer.Control.IsPlaying())
        {
            mediaPlayer.Control.Stop();
            mediaPlayer.CloseVideo();
        }
        mediaPlayer.OpenVideoFromFile(RenderHeads.Media.AVProVideo.MediaPlayer.FileLocation.RelativeToStreamingAssetsFolder, path, true);
    }

}
