using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIIntro : MonoBehaviour
{
    //---------------------------------------------------
    // define & enum
    //---------------------------------------------------
    // public & protected
    public Animator mazeAnimator;
    public Animator wlogoAniamtor;
    Animator logoAnimator;
    public Animator logoKrAnimator;
    public Animator logoGlobalAnimator;

	public GameObject startButton;
    public Animator startTextAnimator;

    public GameObject uiRoi;
    public Camera uiCamera;

    public GameObject eventSystem;

    public Animator[] logoAnimators;
    public GameObject[] whiteDayTitles;

    public UnityEngine.UI.Image fader = null;
    //---------------------------------------------------
    // private
    bool isActiveNextScene;

    //---------------------------------------------------
    // override


    void Awake()
    {
        Global.Create();
    }

    void OnApplicationQuit()
    {
        #if !UNITY_EDITOR
            System.Diagnostics.Process.GetCurrentProcess().Kill();
        #endif
    }

    IEnumerator Start()
    {
        // Hide mouse pointer
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.None;

        // 터치에서 마우스 제거.
        Input.simulateMouseWithTouches = false;
        
        // 리플레이 체크
        Singleton<ReplayChecker>.Instance.EndReplay();

            logoAnimator = logoAnimators[1];
            whiteDayTitles[1].SetActive(true);

        logoAnimator.gameObject.SetActive(true);
        
        Global.SetPlayerPrefsTitle();
        
        // 리소스 로드 완료될 때 까지 무한루프.
        while (ResourceLoader.Instance.IsReady == false)
        {
            yield return null;
        }

        Global.UpdateAudioSettings();
        Global.soundManager.dontPlayAnySound = false;

        // 타이틀 브금 재생.
        Global.soundManager.PlayMusic("main_logo", string.Empty);

        isAllreadyScene = false;
    }

    public void OnNextScene()
    {
        if (isAllreadyScene)
        {
            return;
        }

        startButton.SetActive(false);
        Destroy(eventSystem);
        StartCoroutine("CoroutineNextScene");
    }

    private static bool isAllreadyScene = false;

    IEnumerator CoroutineNextScene()
    {
        isAllreadyScene = true;

        if (isActiveNextScene == false)
        {
            isActiveNextScene = true;

            yield return StartCoroutine(ResourceLoader.Instance.ClearResourcesAsync());

            fader.gameObject.SetActive(true);

            Color tempColor = fader.color;

            do
            {
                tempColor = fader.color;
                tempColor.a = Mathf.Clamp(tempColor.a + Time.deltaTime * 2.0f, 0f, 1f);
                fader.color = tempColor;
                yield return null;
            } while (tempColor.a < 1.0f - Mathf.Epsilon);

            fader.color = Color.black;

            Singleton<AccountManager>.Instance.Init(Plugins.GameCenter.GetAccountId());

            // The gate fills the server addresses; unreached, Request's error popup stays up over the lobby.
            WebClient.OpenGate();

            CommonUtil.ReleaseAudioResources();

            ResourceLoader.Instance.StartCoroutine(ResourceLoader.Instance.LoadLevelAsync("SceneLobbyLoader", false));

        }
    }

    
    void Update()
    {
        if (Input.anyKeyDown)
        {
            if (startButton.gameObject.activeSelf || isActiveNextScene )
            {
                if (Input.GetKeyDown(KeyCode.LeftControl) || Input.GetKeyDown(KeyCode.RightControl)) return;
             
                isActiveNextScene = false;
                OnNextScene();
                return;
            }
        }

        if (Input.anyKeyDown && !startButton.gameObject.activeSelf)
        {
            if (Input.GetKeyDown(KeyCode.LeftControl) || Input.GetKeyDown(KeyCode.RightControl)) return;
            
            mazeAnimator.gameObject.SetActive(true);
            wlogoAniamtor.gameObject.SetActive(true);
            logoAnimator.transform.parent.gameObject.SetActive(true);
            for(int i=0; i < whiteDayTitles.Length; i++)
            {
                whiteDayTitles[i].SetActive(false);
            }

            startButton.gameObject.SetActive(true);

            Animator[] animators = FindObjectsOfType<Animator>();

            for (int i = 0; i < animators.Length; ++i)
            {
                animators[i].SetTime(100.0f);
            }
            isActiveNextScene = true;
        }
    }

}
