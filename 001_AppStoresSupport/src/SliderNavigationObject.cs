using UnityEngine.UI;

/// <summary>
/// A slider that keyboard or gamepad input moves one increment at a time.
/// </summary>
public class SliderNavigationObject : Slider
{
    public float incrementValue = 1;

    public void Increase()
    {
        value += incrementValue;
    }

    public void Decrease()
    {
        value -= incrementValue;
    }
}
