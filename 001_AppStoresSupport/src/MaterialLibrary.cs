/*
 * Serializable data for a named material library with an icon and its materials; the index is
 * serialized but changed from code only through SetIndex.
 */
using UnityEngine;

[System.Serializable]
public class MaterialElement {
    public int materialID;
    public MaterialResource material;
}

[System.Serializable]
public class MaterialLibrary {
    [SerializeField]
    private int index;

    public int Index {
        get {
            return index;
        }
    }

    public void SetIndex(int index) {
        this.index = index;
    }

    public string libraryName;
    public Sprite icon;
    public MaterialResource[] materialElements;
}
