/*
 * Holds a named set of character prefabs with a cursor into it. Next and previous move the cursor
 * and wrap around at either end, and each getter returns the prefab at the cursor.
 */
using UnityEngine;

[System.Serializable]
public class CharactersGroup
{
    public CharacterGroupName GroupName
    {
        get { return groupName; }
    }

    public int Index
    {
        get { return index; }
    }

    [SerializeField]
    internal CharacterGroupName groupName;

    [SerializeField]
    internal GameObject[] CharactersPrefabs;
    private int index;

    public GameObject GetCurrentCharacterPrefab()
    {
        return CharactersPrefabs[index];
    }

    public GameObject GetNextCharacterPrefab()
    {
        IncreaseIndex();
        return GetCurrentCharacterPrefab();
    }

    public GameObject GetPreviousCharacterPrefab()
    {
        DecreaseIndex();
        return GetCurrentCharacterPrefab();
    }

    public GameObject GetCharacterByIndex(int indx)
    {
        index = indx;
        return GetCurrentCharacterPrefab();
    }

    private void IncreaseIndex()
    {
        index++;
        // Wraps past the last prefab: with 3 prefabs, index 2 becomes 3, which equals Length, so
        // it resets to 0.
        if (index == CharactersPrefabs.Length)
        {
            index = 0;
        }
    }

    private void DecreaseIndex()
    {
        index--;
        if (index == -1)
        {
            index = CharactersPrefabs.Length - 1;
        }
    }
}
