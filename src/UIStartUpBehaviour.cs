/*
 * Shows a first-launch brightness screen, then loads the SceneSchoolBack level. Start waits for
 * Global.CreateAsync before it reads Global.config. If no config file exists, it shows the slider
 * panel and polls each frame until OnClickSave hides it. Update keeps the slider focused, picks
 * the button icon for pad or keyboard, and saves on Return or the configured pad button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;



public class UIStartUpBehaviour : MonoBehaviour
{
    public Image fader;
    public GameObject Maze;
    public GameObject JoyStickGuide;
    public GameObject GamMaUI;
    public GameObject meshRenderer;
    public WSlider wVertualSpeedSlider;
    public Image ButtonImg;
    public CC_Levels levels;
    public Sprite[] IconImg;


    /// <summary>
    /// The fader starts visible so the screen stays covered until FadeIn runs, and the brightness
    /// panel stays hidden unless Start finds no config file.
    /// </summary>
    void Awake()
    {
        if (fader!=null)
        {
            fader.gameObject.SetActive(true);
        }

        GamMaUI.SetActive(false);
        meshRenderer.SetActive(false);
        Maze.SetActive(true);
    }

    /// <summary>
    /// After one second, alpha drops by the frame time each frame, so a fully opaque fader clears
    /// in about one more second and is then deactivated.
    /// </summary>
    IEnumerator FadeIn()
    {
        yield return new WaitForSeconds(1.0f);
        Color color = fader.color;
        do
        {
            color = fader.color;
            color.a = Mathf.Clamp(color.a - Time.deltaTime, 0, 1);
            fader.color = color;
            yield return null;
        } while (color.a > Mathf.Epsilon);

        fader.gameObject.SetActive(false);
    
    }

	IEnumerator Start()
    {
        yield return StartCoroutine(Global.CreateAsync());



		StartCoroutine("FadeIn");
		Cursor.visible = false;
		VibrationManager.Instance.SetColorLightBar(0, 0, 255);

		if (!Global.IsExistConfigFile() && GamMaUI !=null)
		{
			meshRenderer.SetActive(true);
			JoyStickGuide.SetActive(true);
			GamMaUI.SetActive(true);
			Maze.SetActive(false);

			wVertualSpeedSlider.Select();
			wVertualSpeedSlider.onValueChanged.AddListener((sel) => { OnValueChangedBrightness(sel); });

			// Only OnClickSave hides GamMaUI, so the level load waits until the player saves.
			while (GamMaUI.activeSelf)
				yield return null;
		}

		Maze.SetActive(true);
		yield return ResourceLoader.Instance.StartCoroutine(ResourceLoader.Instance.LoadLevelAsync("SceneSchoolBack", true));
	}
    public void OnClickSave()
    {
        JoyStickGuide.SetActive(false);
        GamMaUI.SetActive(false);
        meshRenderer.SetActive(false);
        Global.config.Save();
       
    }


    void Update()
    {
        // A mouse click would take focus from the slider, so it is re-selected and the rest of the
        // frame is skipped.
        if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
        {
            wVertualSpeedSlider.Select();
            return;
        }

        if (!WDStandaloneInputCheckup.Instance.IsJoyPadState)
        {
            ButtonImg.sprite = IconImg[2];
        }
        else
        {
            ButtonImg.sprite = IconImg[1];
        }

		if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown((KeyCode)Global.config.joypadSelect))
		{
			OnClickSave();
		}

    }

	void OnValueChangedBrightness(float value)
	{
		Global.config.gamma = wVertualSpeedSlider.value;
		// Maps gamma linearly onto inputGammaL: for example, gamma 0.5 gives 0.6 + 0.3 = 0.9.
		levels.inputGammaL = 0.6f + Global.config.gamma * 0.6f;
	}

}
