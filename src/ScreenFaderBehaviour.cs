/*
 * Fades a full-screen image in or out on unscaled time, and can load a scene once a fade-out
 * completes. Awake makes the image opaque, so callers start with FadeIn to reveal the screen;
 * FadeOut with a scene name hands loading to ResourceLoader when alpha reaches 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenFaderBehaviour : MonoBehaviour {
    public enum State {
        None        = 0,
        FadeIn      = 1,
        FadeOut     = 2,
    }

    [HideInInspector]
    public State         state;
    public Image	        image;
    public float         duration = 1.0f;
    
    Color                color = Color.black;
    string               nextScene = string.Empty;
    
    
    void Awake() {
        if(image != null) {
            image.enabled = true;
            color = image.color;
            color.a = 1.0f;
            image.color = color;
        }
    }
    
    /// <summary>
    /// Changes only the RGB and keeps the current fade alpha.
    /// </summary>
    public void SetColor(Color color) {
        this.color.r = color.r;
        this.color.g = color.g;
        this.color.b = color.b;
    }
    
    public void FadeIn() {
        state = State.FadeIn;
    }
    
    public void FadeOut() {
        state = ScreenFaderBehaviour.State.FadeOut;
    }
    
    public void FadeOut(string nextScene) {
        state = ScreenFaderBehaviour.State.FadeOut;
        this.nextScene = nextScene;
    }

    void Update() {
        if(state == State.None) {
            return;
        }
        
        // Alpha changes by 1/duration per second, so duration 2 means a 2 s fade; the unclamped
        // value decides when the fade ends and whether the image stays enabled.
        float alpha = color.a + (state == State.FadeIn ? -Time.unscaledDeltaTime : Time.unscaledDeltaTime) / duration;
        color.a = Mathf.Clamp(alpha, 0.0f, 1.0f);
        image.color = color;
        image.enabled = alpha > Mathf.Epsilon;

        switch(state) {
            case State.FadeIn: {
                if(alpha <= 0.0f) {
                    state = State.None;
                }
                break;
            }
            
            case State.FadeOut: {
                if(alpha >= 1.0f) {
                    state = State.None;
                    // Only a non-empty name starts a load.
                    if(!string.IsNullOrEmpty(nextScene)) {
                        ResourceLoader.Instance.StartCoroutine(ResourceLoader.Instance.LoadLevelAsync(nextScene));
                    }
                }
                break;
            }
        }
    }
}
