/*
 * Serializable data classes that pair keyboard, Xbox or PS4 keys with sprites, plus IconBinding,
 * which links a keyboard key and an Xbox key to a Rewired action id.
 */
using Rewired;
using UnityEngine;

[System.Serializable]
public class KeyboardIcon
{
    public KeyCode keyboardKey;
    public Sprite sprite;
}


[System.Serializable]
public class Xbox1Icon
{
    public XBoxControllerKeys XBoxKey;
    public Sprite sprite;
}

[System.Serializable]
public class PS4Icon
{
    public PS4ControllerKeys PS4Key;
    public Sprite sprite;
}
[System.Serializable]
public class IconBinding
{
    public KeyCode keyboardKey;
    public XBoxControllerKeys xBoxControllerKeys;

    /// <summary>
    /// Rewired's attribute draws this as an action picker; it starts at -1 until an action is
    /// chosen.
    /// </summary>
    [ActionIdProperty(typeof(RewiredConsts.Action))]
    public int buttonInput = -1;
}
