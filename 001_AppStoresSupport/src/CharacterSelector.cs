using Dissonance;
using System;
using UnityEngine;

/// <summary>
/// Used in character selection screen.
/// </summary>
public class CharacterSelector : MonoBehaviour
{
    public CharactersGroup CurrentGroup
    {
        get { return currentGroup; }
    }

    public GameObject DisplayPostion;

    private GameObject currentlyDisplayedCharacter;
    private CharactersGroup currentGroup;

    private void Awake()
    {
        // Starts on the first configured group, so the list must not be empty.
        currentGroup = GameManager.ProjectSettings.avatarsGroups[0];
    }

    /// <summary>
    /// Group selection
    /// </summary>
    public void SelectNextAvatarGroup()
    {
        int groupIndex = GetGroupIndex(currentGroup.GroupName);
        // Wraps around, so after the last group comes the first.
        if (groupIndex + 1 < GameManager.ProjectSettings.avatarsGroups.Count)
        {
            ChangeGroup(GameManager.ProjectSettings.avatarsGroups[groupIndex + 1].groupName);
        }
        else
        {
            ChangeGroup(GameManager.ProjectSettings.avatarsGroups[0].groupName);
        }
    }

    public void SelectPreviousAvatarGroup()
    {
        int groupIndex = GetGroupIndex(currentGroup.GroupName);
        // Wraps around, so before the first group comes the last.
        if (groupIndex - 1 >= 0)
        {
            ChangeGroup(GameManager.ProjectSettings.avatarsGroups[groupIndex - 1].groupName);
        }
        else
        {
            ChangeGroup(GameManager.ProjectSettings.avatarsGroups[GameManager.ProjectSettings.avatarsGroups.Count - 1].groupName);
        }
    }

    /// <summary>
    /// Reset all groups to first character, used before returning to screen selection
    /// </summary>
    public void ResetGroups()
    {
        // Only sets each group's index back to 0. The returned prefabs are not used.
        foreach (CharactersGroup cg in GameManager.ProjectSettings.avatarsGroups)
        {
            cg.GetCharacterByIndex(0);
        }
    }

    /// <summary>
    /// Returns position of the group in the settings list, -1 if absent
    /// </summary>
    private int GetGroupIndex(CharacterGroupName groupName)
    {
        for (int i = 0; i < GameManager.ProjectSettings.avatarsGroups.Count; i++)
        {
            if (GameManager.ProjectSettings.avatarsGroups[i].groupName == groupName)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Called when clicked on switch characters button
    /// </summary>
    public void SwitchGroups()
    {
        // Toggles only between Male and Female. Any other group name goes to Male.
        if (currentGroup.GroupName == CharacterGroupName.Male)
        {
            ChangeGroup(CharacterGroupName.Female);
        }
        else
        {
            ChangeGroup(CharacterGroupName.Male);
        }
    }

    /// <summary>
    /// Changes character group, resets index to 0
    /// </summary>
    public void ChangeGroup(CharacterGroupName group)
    {
        // If several groups share the name, the last one wins. If none match, the current group
        // stays. The preview is rebuilt either way.
        for (int i = 0; i < GameManager.ProjectSettings.avatarsGroups.Count; i++)
        {
            if (GameManager.ProjectSettings.avatarsGroups[i].GroupName == group)
            {
                currentGroup = GameManager.ProjectSettings.avatarsGroups[i];
            }
        }
        SwitchCharacter();
    }

    /// <summary>
    /// Switches to next character
    /// </summary>
    public void NextCharacter()
    {
        SwitchCharacter(currentGroup.GetNextCharacterPrefab());
    }

    /// <summary>
    /// Switches to previous character in group
    /// </summary>
    public void PreviousCharacter()
    {
        SwitchCharacter(currentGroup.GetPreviousCharacterPrefab());
    }

    public void SetCharacterName(string characterName)
    {
        GameManager.CurrentCharacterName = characterName;
        // Also sets the name voice chat gives the local player at start.
        DissonanceComms.LocalPlayerNameAtStart = GameManager.CurrentCharacterName;
    }

    public void SwitchCharacter()
    {
        ClearCurrentCharacter();
        ShowCharacter(currentGroup.GetCurrentCharacterPrefab());
    }

    /// <summary>
    /// Shows current character and updates selected character prefab field.
    /// </summary>
    private void SwitchCharacter(GameObject prefab)
    {
        ClearCurrentCharacter();
        ShowCharacter(prefab);
    }

    /// <summary>
    /// Deletes (hides) selected character.
    /// </summary>
    private void ClearCurrentCharacter()
    {
        Destroy(currentlyDisplayedCharacter);
        currentlyDisplayedCharacter = null;
    }

    private void OnEnable()
    {
        // The preview is created on every enable and destroyed on disable, so it exists only while
        // this component is active.
        ShowCharacter(currentGroup.GetCurrentCharacterPrefab());
        if (currentlyDisplayedCharacter != null)
        {
            currentlyDisplayedCharacter.SetActive(true);
        }
    }

    private void OnDisable()
    {
        ClearCurrentCharacter();
    }

    /// <summary>
    /// Create selected character and sets its position.
    /// </summary>
    /// <param name="prefab">The prefab representing selected character.</param>
    private void ShowCharacter(GameObject prefab)
    {
        // The prefab must have a Rigidbody, or the gravity line throws.
        currentlyDisplayedCharacter = Instantiate(prefab);
        currentlyDisplayedCharacter.transform.position = DisplayPostion.transform.position;
        currentlyDisplayedCharacter.transform.rotation = DisplayPostion.transform.rotation;
        currentlyDisplayedCharacter.GetComponent<Rigidbody>().useGravity = false;
        // Player and voice-trigger components are removed so the preview does not act as a player.
        // Destroy takes effect at the end of the frame.
        Destroy(currentlyDisplayedCharacter.GetComponent<PlayerManager>());
        Destroy(currentlyDisplayedCharacter.GetComponent<VoiceBroadcastTrigger>());
        // The prefab's name, not the clone's, is recorded as the selection.
        GameManager.CurrentSelectedCharacter = prefab.name;
    }
}
