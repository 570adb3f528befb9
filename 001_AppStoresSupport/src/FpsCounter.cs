using UnityEngine;
using TMPro;

/// <summary>
/// Displays FPS in a UI element. Used for project testing only and changes the color of the text.
/// </summary>
public class FpsCounter : MonoBehaviour {

    public float updateInterval = 0.5f;
	
    private float accum; // FPS accumulated over the interval
    private int frames; // Frames drawn over the interval
    private float timeleft; // Left time for current interval
    private TextMeshProUGUI text;
    
    // Initialize the object and text component, destroy self if
    // FPS counter shouldn't appear in the project settings
    void Awake() {
        text = GetComponent<TextMeshProUGUI>();

        // Destroy takes effect at the end of the frame, so the lines below still run on this
        // object.
        if(!GameManager.ProjectSettings.ShowFpsCounter) {
            Destroy(this.gameObject);
        }

        text.fontSize = GameManager.ProjectSettings.FpsTextSize;


        SetAlignment();
    }

    // Align the position of the object according to the project settings
    void SetAlignment() {
        switch(GameManager.ProjectSettings.CounterPosition) {
            case FpsCounterPosition.TopLeft:
                text.alignment = TextAlignmentOptions.Left; break;
            case FpsCounterPosition.TopMiddle:
                text.alignment = TextAlignmentOptions.Midline; break;
            case FpsCounterPosition.TopRight:
                text.alignment = TextAlignmentOptions.Right; break;
        }
    }

    // initialize the timer for the update function
	void Start () {
	    timeleft = updateInterval;
	}
	
	// FPS is calculated here by comparing the time positions. Text grows red in the areas that might lead to stuttering
	void Update () {
	    timeleft -= Time.deltaTime;
	    // Adds this frame's rate, scaled by timeScale, so a timeScale of 0 adds 0. Frames of 20 ms
	    // and 40 ms average to (50 + 25) / 2 = 37.5.
	    accum += Time.timeScale/Time.deltaTime;
	    ++frames;
	    // With updateInterval 0.5, the text refreshes about twice a second.
	    if (timeleft <= 0.0)
	    {
	        // display a whole number (F0 format)
	        float fps = accum/frames;
	        text.text = System.String.Format("{0:F0} FPS",fps);
	        
	        // Below 10 is red, 10 up to 30 is yellow, and 30 or more is white.
	        if (fps < 10) {
	        	text.color = Color.red;
	        } else {
	        	if(fps < 30) {
	        		text.color = Color.yellow;
	        	}
	        	else {
	        		text.color = Color.white;
	        	}
        	}
	        // Restarts a full interval; any overshoot past zero is dropped.
	        timeleft = updateInterval;
	        accum = 0.0f;
	        frames = 0;
	    }
	}
}
