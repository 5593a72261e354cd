/*
 * Singleton that reacts to a clicked star or stone. It detaches the object, disables its collider,
 * moves the camera rig near it over 3 s and resets its first child's rotation. After 0.8 s it
 * starts a fade that loads the matching scene.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections;

public class Spaces_VRManager : MonoBehaviour
{

    public static Spaces_VRManager instance;
    public GameObject orbitLine;
    public Transform mainVRCamera;
    private CameraFadeToLoadScene cameraFade;
    private Transform trs;
    private bool lerp;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        cameraFade = mainVRCamera.GetComponent<CameraFadeToLoadScene>();
    }

    void Update()
    {

    }

    public void LerpToStar(Transform trans)
    {
        Spaces_StarInfoManager.starName = trans.name;
        // trans.root has no parent, so this detaches trans to the scene root.
        trans.SetParent(trans.root.parent);
        trans.GetComponent<Collider>().enabled = false;
        // The star view sits 3 units back on z; the stone view below is 10 units along x.
        mainVRCamera.DOMove(trans.position + new Vector3(0, 0, -3), 3);
        mainVRCamera.GetChild(0).DORotate(new Vector3(0, 0, 0), 3);
        StartCoroutine(LoadScene("VRScene-Spaces_Infos"));
    }

    public void LerpToStone(Transform trans)
    {
        trans.SetParent(trans.root.parent);
        trans.GetComponent<Collider>().enabled = false;
        mainVRCamera.DOMove(trans.position + new Vector3(10, 0, 0), 3);
        mainVRCamera.GetChild(0).DORotate(new Vector3(0, 0, 0), 3);
        StartCoroutine(LoadScene("VRScene-Spaces_Stone"));
    }

    IEnumerator LoadScene(string sceneName)
    {
        yield return new WaitForSeconds(0.8f);
        // If the camera has no CameraFadeToLoadScene component, no scene is loaded.
        if (cameraFade)
        {
            cameraFade.FadeOutDirectToLoadScene(sceneName);
        }
    }

}
