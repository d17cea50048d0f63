/*
 * Keeps one persistent full-screen fader that covers scene changes. SwitchLevel starts a fade-out
 * coroutine that raises the overlay's alpha along fadeCurve and then loads the requested level.
 * When the new scene arrives, OnLevelWasLoaded starts a fade-in that stops any fade-out and lowers
 * the alpha. While the shared fading flag is set, OnGUI draws a black screen-sized texture with a
 * "Loading..." label, tinted by fadeColour. Each switch also asks SoundManager to fade music on
 * scene 0 and the engine sound on other scenes.
 */
using UnityEngine;
using System.Collections;

public class FadeManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; later copies destroy themselves, so static callers reach
    /// this object across scene loads.
    /// </summary>
    public static FadeManager instance = null;
    public Font loadingFont;

    /// <summary>
    /// Multiplies Time.deltaTime to advance the fade, so a value of 4 runs the curve from 0 to 1 in
    /// about a quarter second. SoundManager also reads it for its volume fades.
    /// </summary>
    public float fadeSpeed = 4.0f;
    public AnimationCurve fadeCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));

    /// <summary>
    /// Only the alpha changes. White leaves the black texture's colour as it is under GUI.color, so
    /// the alpha alone sets how opaque the overlay is.
    /// </summary>
    private Color fadeColour = Color.white;
    /// <summary>
    /// Set at the start of a fade-out and cleared only when the fade-in ends; it gates OnGUI
    /// drawing and blocks a second SwitchLevel in between.
    /// </summary>
    private bool fading;
    private Texture2D blackPixel;

    #region Unity_Functions

    void Awake()
    {
        // The first instance keeps itself across loads; any duplicate is destroyed and returns
        // before building another texture.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        // A single black pixel that OnGUI stretches over the whole screen.
        blackPixel = new Texture2D(1, 1);
        blackPixel.SetPixel(0, 0, Color.black);
        blackPixel.Apply();
    }

    void OnGUI()
    {
        if (fading)
        {
            GUI.color = fadeColour;
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackPixel);
            GUI.skin.label.font = loadingFont;
            // Label text scales with the screen, e.g. 1080 pixels high gives a font size of 108.
            GUI.skin.label.fontSize = (int) (Screen.height / 10f);
            GUI.Label(new Rect(50f, 50f, 600f, 600f), "Loading...");
        }
    }

    void OnLevelWasLoaded()
    {
        StartCoroutine("DoFadeInFromLevelSwitch");

        // Here loadedLevel is the scene just entered: scene 0 fades the music in, and every other
        // scene fades the engine sound in.
        if (Application.loadedLevel == 0)
        {
            SoundManager.instance.FadeInMusic();
        }
        else
        {
            SoundManager.instance.FadeInEngine();
        }
    }

    #endregion

    #region Public_Functions

    public void SwitchLevel(int newLevelId)
    {
        // Requests made while a fade is running are ignored. Here loadedLevel is the scene being
        // left, so leaving scene 0 fades the music out.
        if (!fading)
        {
            StartCoroutine("DoFadeOutToLevel", newLevelId);

            if (Application.loadedLevel == 0)
            {
                SoundManager.instance.FadeOutMusic();
            }
            else
            {
                SoundManager.instance.FadeOutEngine();
            }
        }
    }

    #endregion

    #region Coroutines

    IEnumerator DoFadeOutToLevel(int newLevelId)
    {
        fading = true;
        float timeCount = 0f;

        // Each frame samples the curve at timeCount, then advances it by deltaTime times fadeSpeed
        // until it reaches 1.
        while (timeCount < 1f)
        {

            fadeColour.a = fadeCurve.Evaluate(timeCount);
            timeCount += Time.deltaTime*fadeSpeed;

            yield return new WaitForEndOfFrame();
        }

        // The last sample was taken below 1, so alpha is pinned to fully opaque before the load.
        fadeColour.a = 1f;

        // Waits a few frames at full opacity before calling LoadLevel.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        Application.LoadLevel(newLevelId);
    }

    IEnumerator DoFadeInFromLevelSwitch()
    {
        // Ends any fade-out coroutine still running. It was started by name, so it can be stopped
        // by name.
        StopCoroutine("DoFadeOutToLevel");
        float timeCount = 1f;

        while (timeCount > 0f)
        {
             fadeColour.a = fadeCurve.Evaluate(timeCount);
             timeCount -= Time.deltaTime*fadeSpeed;

             yield return new WaitForEndOfFrame();
        }

        fadeColour.a = 0f;

        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        // Cleared only after the overlay is transparent, which allows SwitchLevel to start the
        // next transition.
        fading = false;
    }

    #endregion
}
