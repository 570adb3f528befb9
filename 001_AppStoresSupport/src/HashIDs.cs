using UnityEngine;

/// <summary>
/// Animator parameter ids shared by the triggers; it sits on the object tagged GameController.
/// </summary>
public class HashIDs : MonoBehaviour
{
    public int SpeedFloat;
    public int LedgeStopBool;
    public int SlideUnderBool;

    private void Awake()
    {
        SpeedFloat = Animator.StringToHash("Speed");
        LedgeStopBool = Animator.StringToHash("LedgeStop");
        SlideUnderBool = Animator.StringToHash("SlideUnder");
    }
}
