using UnityEngine;

/// <summary>
/// Shows timed on-screen text, one message at a time, in any of three modes: single, queued list,
/// or list with a full-screen background texture.
/// </summary>
public class NaviText1 : MonoBehaviour {

    public Rect viewPort = new Rect(0.5f, 0.5f, 0.5f, 0.25f);  // x,y - coordinates
    public GUIStyle guiStyle;
    public float delayFactor = 10f;

    private float delayTime;                        // How long does it display  
    private int counter = 0;                        // To count time passed since it last hide.
    private int multi_text_counter = 0;             // counter for multiple text display mode.
    private bool isDisplaying = false;              // is this currently displaying ?
    private string[] multi_texts = null;            // for showing more than one texts
    private Texture[] multi_textures = null;        // for background textures
    private string textToDisplay;                   // What to display
    private Texture textureToDisplay;               // Current texture to display in multi-texture mode.
    private bool isPaused = false;                   // is pause mode
    private bool isEnabledTextures = false;


    private void PauseNow() {
        isPaused = true;
    }
    
    private void ResumeNow() {
        isPaused = false;
    }

    private void disableTextures() {
        isEnabledTextures = false;
    }

    // make it work with textures []
    // information like, in 10 mins, destination reached.
    private void showGUIs(Texture[] textures) {
        multi_textures = textures;
        isEnabledTextures = true;
    }

    // make it work with texts []
    // information like, in 10 mins, destination reached.
    private void showTexts(string[] texts) {
        multi_texts = texts;
        multi_text_counter = 0;
    }

    // make it work with text
    // information like, in 10 mins, destination reached.
    private void showText(string text) {
        counter = 0;
        // Display time is measured in FixedUpdate ticks, at 10 per character by default. "Boom!!"
        // has 6 characters, so it lasts 60 ticks.
        delayTime = delayFactor * text.Length;      // dynamically changing, depending on text length
                               
        textToDisplay = text;
        isDisplaying = true;
        // Needs an AudioSource on this object. Every message, including each queued one, plays the
        // sound.
        audio.Play();
    }

    private void FixedUpdate() {
        if (!isPaused) {
            if (isDisplaying) {
                ++counter;
                // The counter is compared with a float, so the text hides on the first tick after
                // the count passes delayTime.
                if (counter > delayTime) {
                    isDisplaying = false;
                    counter = 0;                        // reset the counter
                }
            }
            if (multi_texts != null) {
                // The queue is cleared only after the last message has been started, so a new
                // showTexts call replaces the rest of any queue still running.
                if (multi_text_counter >= multi_texts.Length) {
                    multi_texts = null;
                    multi_text_counter = 0;
                    return;
                }
                // A queued message starts only once the current one has expired, so a direct
                // showText call delays the queue.
                if (!isDisplaying) {
                    showText(multi_texts[multi_text_counter]);
                    if (isEnabledTextures)
                        textureToDisplay = multi_textures[multi_text_counter];
                    ++multi_text_counter;
                }
            }            
        }
        else {
            // Pausing hides the current message without resetting the counters.
            isDisplaying = false;
        }
    }

    void OnGUI() {
        if (isDisplaying) { 
            Rect rect = new Rect(Screen.width * viewPort.x, Screen.height * viewPort.y, 
                                 Screen.width * viewPort.width, Screen.height * viewPort.height);
            if(isEnabledTextures && (multi_textures != null) && (textureToDisplay != null)) {
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), textureToDisplay);
            }
            Utils.DrawOutline(rect, textToDisplay, guiStyle, Color.black, Color.yellow);
        }

    }
}
