/*
 * Fades a full-screen image between a colour and a transparent copy of it, and loads a scene when
 * a fade-out ends. Awake stores the static instance and builds the clear colour. Start fades in
 * from opaque to clear. Both ...ToLoadScene methods fade from clear to opaque, start every
 * registered AudioFade, and pass the scene name to the OnFadeComplete handler. Pressing Escape
 * skips all of this and loads HomeScene at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;

public class CameraFadeToLoadScene : MonoBehaviour
{
    public static CameraFadeToLoadScene instance;
    [SerializeField] private Image m_FadeImage;

    [SerializeField] private float m_FadeDuration = 2f;
    [SerializeField] private Color m_FadeColor = Color.black;
    private bool m_IsFading = false;
    Color m_FadeOutColor;//a clear black 
    public GameObject disableObject;

    public List<AudioFade> audioFades = new List<AudioFade>();//将所有需要渐出的AudioSource添加在这里

    public bool startAutoFade = true;

    public event System.ActionStr OnFadeComplete;
    void Awake()
    {
        instance = this;
        // The RGB stays the same and only alpha is 0, so Lerp changes only transparency; black
        // becomes (0, 0, 0, 0).
        m_FadeOutColor = new Color(m_FadeColor.r, m_FadeColor.g, m_FadeColor.b, 0f);
        // The image is switched on before Start calls FadeIn, which lerps it from opaque
        // m_FadeColor to clear.
        m_FadeImage.enabled = true;
    }
    void Start()
    {
        if (startAutoFade)
        {
            FadeIn();
        }
    }

    public void FadeIn()
    {
        StartCoroutine(BeginFade(m_FadeColor, m_FadeOutColor, m_FadeDuration));
    }

    public void FadeOut()
    {
        m_FadeImage.color = Color.black;
    }

    public void FadeOutToLoadScene(string sceneName)
    {
        // The scene loads through SceneLoader only after the image has gone from clear to opaque
        // and the 0.1 s wait has passed.
        StartCoroutine(BeginFade(m_FadeOutColor, m_FadeColor, m_FadeDuration, sceneName, false));
        for (int i = 0; i < audioFades.Count; i++)
        {
            audioFades[i].Fade();
        }
    }

    public void FadeOutDirectToLoadScene(string sceneName)
    {
        // With isDirect true, the handler becomes LoadSceneDirect, which uses
        // SceneManager.LoadSceneAsync instead of SceneLoader.
        StartCoroutine(BeginFade(m_FadeOutColor, m_FadeColor, m_FadeDuration, sceneName, true));
        for (int i = 0; i < audioFades.Count; i++)
        {
            audioFades[i].Fade();
        }
    }

    IEnumerator BeginFade(Color startCol, Color endCol, float duration)
    {
        m_IsFading = true;
        var timer = 0f;
        while (timer <= duration)
        {
            // The loop body runs only while timer <= duration, so the last colour set is at most
            // endCol. With duration 2 and a last in-loop timer of 1.99, the colour is 99.5% of the
            // way there.
            m_FadeImage.color = Color.Lerp(startCol, endCol, timer / duration);
            timer += Time.deltaTime;
            yield return null;
        }
        m_IsFading = false;
    }

    IEnumerator BeginFade(Color startCol, Color endCol, float duration, string sceneName, bool isDirect)
    {
        // Only the latest request's handler is kept, and it runs once, so a double tap loads once.
        OnFadeComplete = null;
        if (!isDirect)
        {
            OnFadeComplete += LoadScene;
        }
        else
        {
            OnFadeComplete += LoadSceneDirect;
        }
        m_IsFading = true;
        var timer = 0f;
        while (timer <= duration)
        {
            m_FadeImage.color = Color.Lerp(startCol, endCol, timer / duration);
            timer += Time.deltaTime;
            yield return null;
        }
        m_IsFading = false;
        // The handler runs 0.1 seconds after the loop ends, not on the frame of the last colour.
        yield return new WaitForSeconds(0.1f);
        if (OnFadeComplete != null)
        {
            OnFadeComplete(sceneName);
            OnFadeComplete = null;
        }
    }

    void LoadScene(string name)
    {
        // disableObject is optional. When it is assigned, it is hidden before the load starts.
        if (disableObject)
        {
            disableObject.SetActive(false);
        }
       SceneLoader.Load(name);
    } 
       
    void LoadSceneDirect(string name)
    {
        if (disableObject)
        {
            disableObject.SetActive(false);
        }
        SceneManager.LoadSceneAsync(name);

    }

    public void DirectLoadScene(string name)
    {
        SceneManager.LoadScene(name);
    }
    void Update()
    {
        // Escape is checked every frame. It skips the image fade and the audio fades and loads
        // HomeScene synchronously.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
             DirectLoadScene("HomeScene");
        }
    }
}
