/*
 * Holds the shared character list and looping option, points each player switcher back to this
 * panel before initializing it, and drives every switcher once per frame.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class VisualOption
{
    public string Title;
    public Sprite Cover;
}

public class CharacterSelectPanel : MonoBehaviour
{
    public List<VisualOptionSwitcher> PlayerPanels;
    public List<VisualOption> Characters;

    [Header("Options")]
    public bool AllowLooping = true;

    void Awake()
    {
        foreach (var panel in PlayerPanels)
        {
            panel.selectPanel = this;
            panel.Initialize();
        }
    }

    void Update()
    {
        foreach (var panel in PlayerPanels)
        {
            panel.UpdateSwitcher();
        }
    }
}
