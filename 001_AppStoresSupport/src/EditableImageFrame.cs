/*
 * Makes a placed picture frame's style and colour editable and saveable. On Start, Initialize runs
 * once. If RoomManager has a list registered under this entity's name that contains a frame, its
 * type and colour are copied here. Initialize then builds two edit fields whose callbacks write
 * chosen values straight onto the renderer's material, and applies the current colour and texture.
 * Save and load round-trip the two values through a nested data model that JsonUtility serializes.
 */
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class ImageFrame
{
    public Sprite icon;public Texture2D texture;
}
[System.Serializable]
public class FrameList
{
    public List<ImageFrame> imageFrames;

    /// <summary>
    /// Icons come back in the same order as imageFrames, so an index picked from the icon list is
    /// also a valid index into imageFrames. Frames with a null icon still add an entry, which keeps
    /// the positions aligned.
    /// </summary>
    public List<Sprite> GetIcons()
    {
        List<Sprite> sprites = new List<Sprite>();
        for (int i = 0; i < imageFrames.Count; i++)
        {
            sprites.Add(imageFrames[i].icon);
        }
        return sprites;
    }
}
public class EditableImageFrame : MonoBehaviour, ISaveable, IEditable
{
    [SerializeField] protected Renderer _frameRenderer;

    private int _frameType;
    public int FrameType { get => _frameType; }

    private Color _currentFrameColor;
    public Color CurrentFrameColor { get => _currentFrameColor; }


    private Transform frameTr;
    /// <summary>
    /// Being nested, the data model can read and write the outer component's private fields
    /// directly in both directions.
    /// </summary>
    private class EditableImageFrameDataModel : DataModel
    {
        [SerializeField] private Color _frameColor;
        [SerializeField] private int _frameType;

        public EditableImageFrameDataModel(EditableImageFrame editable)
        {
            _frameType = editable._frameType;
            _frameColor = editable._currentFrameColor;
        }

        public void LoadFromDataModel(EditableImageFrame editable)
        {
            editable._frameType = _frameType;
            editable._currentFrameColor = _frameColor;
        }
    }


    private bool initialized = false;

    #region IEditable
    // Where this will be placed in the list  
    [SerializeField] private int _editPanelOrder;
    public int GetOrder { get => _editPanelOrder; }

    private List<EntityField> _fields = new List<EntityField>();
    public FrameList selectableElementList;
    #endregion

    private void Start()
    {
        Initialize();
    }
    private EditableImageFrame referenceEditableFrame;
    /// <summary>
    /// Requires a PlacedEntity on the same GameObject. If several registered fields are
    /// EditableImageFrame, the last one found wins. When no list is registered,
    /// referenceEditableFrame keeps its previous value.
    /// </summary>
    private void LookForSavedEditable()
    {
        var referenceEditableList = RoomManager.GetSavedList(GetComponent<PlacedEntity>().EntityName);
        if (referenceEditableList != null)
        {
            for (int i = 0; i < referenceEditableList.fields.Count; i++)
            {
                if (referenceEditableList.fields[i] is EditableImageFrame)
                {
                    referenceEditableFrame = (referenceEditableList.fields[i] as EditableImageFrame);
                }
            }
        }
    }
    public void Initialize()
    {
        if (initialized)
            return;
        frameTr = transform;
        LookForSavedEditable();
        // A saved reference overrides the values already held, including any that
        // LoadFromDataModel set before Start. With no reference, the held values stay.
        _frameType = referenceEditableFrame == null ? _frameType : referenceEditableFrame.FrameType;
        _currentFrameColor = referenceEditableFrame == null ? _currentFrameColor : referenceEditableFrame.CurrentFrameColor;
        // The update callbacks read their field by position: UpdateFrameType reads index 0 and
        // UpdateFrameColor reads index 1. Reordering this list would break both.
        _fields = new List<EntityField>()
        {
            new SelectionField("FrameType",UpdateFrameType,true,_frameType,selectableElementList.GetIcons()),
            new EntityColorField("FrameColor",UpdateFrameColor,true,_currentFrameColor,ColorGroupName.FrameColors),
        };

        ApplyFrameColor();

        initialized = true;
    }



    /// <summary>
    /// _frameType must be a valid index into imageFrames. When the chosen frame has a null texture,
    /// the material keeps its current main texture, and only the colour changes.
    /// </summary>
    public void ApplyFrameColor()
    {
        // Reading Renderer.material gives this renderer its own material instance, so other
        // objects sharing the asset are not recoloured.
        _frameRenderer.material.color = _currentFrameColor;
        frameTexture = selectableElementList.imageFrames[_frameType].texture;
        if (frameTexture != null)
        {
            _frameRenderer.material.mainTexture = frameTexture;
        }
    }

    Texture2D frameTexture;
    private void UpdateFrameType()
    {
        _frameType = (_fields[0] as SelectionField).FieldValue;
        frameTexture = selectableElementList.imageFrames[_frameType].texture;
        if (frameTexture != null)
        {
            _frameRenderer.material.mainTexture = frameTexture;
        }
    }
    private void UpdateFrameColor()
    {
        _currentFrameColor = (_fields[1] as EntityColorField).FieldColor;
        _frameRenderer.material.color = _currentFrameColor;
    }
    public List<EntityField> GetFields()
    {
        return _fields;
    }

    public DataModel SaveToDataModel()
    {
        return new EditableImageFrameDataModel(this);
    }

    public void LoadFromDataModel(string data)
    {
        JsonUtility.FromJson<EditableImageFrameDataModel>(data).LoadFromDataModel(this);
    }
}
