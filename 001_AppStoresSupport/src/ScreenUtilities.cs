using UnityEngine;


/// <summary>
/// A static class to use for simplifying common UI position tasks: counting the center of the screen, etc.
/// </summary>
public static class ScreenUtilities {


    /// <summary>
    /// The center of the screen calculated via actual screen resolution. Always return the center
    /// of the screen (middle width, middle height, 0 as z depth)
    /// </summary>
    public static Vector3 GetCentreOfScreen() {
        // Integer division: a width of 1081 gives 540, so odd sizes round down.
        return new Vector3(Screen.width/2, Screen.height/2, 0);
    }
}
