/*
 * Exposes an entity's scale for editing as slider fields and saves it. Initialize runs once. It
 * takes the scale from a matching EditableScale in the saved list for this entity's name, applies
 * it to the transform, and builds either one uniform slider or one slider per editable axis. Each
 * slider callback finds its own slider by position in _fields. It writes the value into the
 * transform axes flagged by that dimension's vector, then copies the transform into currentScale,
 * which is the value the data model saves and loads.
 */
using System.Collections.Generic;
using UnityEngine;

public class EditableScale : MonoBehaviour, ISaveable, IEditable
{
    [SerializeField]
    private bool _editableWidth = default;
    [SerializeField]
    private bool _editableLength = default;
    [SerializeField]
    private bool _editableHeight = default;

    public bool EditableHeight
    {
        get
        {
            return _editableHeight;
        }
    }
    public bool EditableWidth
    {
        get
        {
            return _editableWidth;
        }
    }
    public bool EditableLength
    {
        get
        {
            return _editableLength;
        }
    }
    [SerializeField]
    private bool _uniformScale = true;
    public bool UniformScale
    {
        get
        {
            return _uniformScale;
        }
    }
    /// <summary>
    /// Each dimension vector marks with a 1 the local axis (x, y or z) that the dimension drives. A
    /// component counts only when it equals exactly 1.
    /// </summary>
    [SerializeField]
    private Vector3 lenghtVector = new Vector3(1, 0, 0);
    [SerializeField]
    private Vector3 widthVector = new Vector3(0, 0, 1);
    [SerializeField]
    private Vector3 heightVector = new Vector3(0, 1, 0);

    /// <summary>
    /// These bounds apply to the per-axis sliders; the uniform slider uses this minimum with its
    /// own maximum of 6.
    /// </summary>
    [SerializeField]
    private float minScaleValue = 0.3f;
    [SerializeField]
    private float maxScaleValue = 8f;

    private Transform _tr;
    private int _editPanelOrder = -1;
    private List<EntityField> _fields = new List<EntityField>();

    /// <summary>
    /// Mirrors localScale after every edit and is the value that gets saved and restored.
    /// </summary>
    private Vector3 currentScale = Vector3.one;
    public int GetOrder
    {
        get
        {
            return _editPanelOrder;
        }
    }

    public Vector3 CurrentScale
    {
        get
        {
            return currentScale;
        }
    }
    bool initialized = false;
    EditableScale referenceEditableScale;

    /// <summary>
    /// Scans the saved editables for this entity's name; when several EditableScale entries exist
    /// the last one wins, because the loop never stops early. Needs a PlacedEntity on the same
    /// object.
    /// </summary>
    void LookForSavedEditable()
    {
        EditablesList list = RoomManager.GetSavedList(GetComponent<PlacedEntity>().EntityName);
        if (list != null)
        {
            for (int i = 0; i < list.fields.Count; i++)
            {
                if (list.fields[i] is EditableScale)
                {
                    referenceEditableScale = (list.fields[i] as EditableScale);
                }
            }
        }
    }

    private void Start()
    {
        Initialize();
    }
    /// <summary>
    /// The guard stops a second call, from Start or from outside, from appending a second set of
    /// sliders to _fields.
    /// </summary>
    public void Initialize()
    {
        if (initialized)
            return;
        LookForSavedEditable();
        if (referenceEditableScale != null)
        {
            currentScale = referenceEditableScale.CurrentScale;
        }
        _tr = transform;


        // The saved scale is applied before the sliders are built, so their start values come from
        // it.
        _tr.localScale = currentScale;

        Vector3 reEvaluatedScale = ReEvaluateScale(currentScale);
        // Uniform mode replaces the list with one slider. Otherwise sliders are appended in width,
        // length, height order, which the Update methods rely on to find their slider index.
        if (_uniformScale)
        {
            _fields = new List<EntityField>
            {
                new EntitySliderField("Scale", UpdateScale, true, false, minScaleValue, 6f,  reEvaluatedScale.x)
            };
        }
        else
        {
            if (_editableWidth)
            {
                _fields.Add(new EntitySliderField("Width", UpdateWidth, true, false, minScaleValue, maxScaleValue, reEvaluatedScale.x));
            }
            if (_editableLength)
            {
                _fields.Add(new EntitySliderField("Length", UpdateLength, true, false, minScaleValue, maxScaleValue, reEvaluatedScale.y));
            }
            if (_editableHeight)
            {
                _fields.Add(new EntitySliderField("Height", UpdateHeight, true, false, minScaleValue, maxScaleValue, reEvaluatedScale.z));
            }
        }
        initialized = true;
    }

    /// <summary>
    /// Reorders a local scale into (width, length, height). For each dimension it takes the x
    /// component if that dimension's vector has x == 1, else y if y == 1, else z. With the default
    /// vectors, scale (2, 3, 4) becomes (4, 2, 3): width from z, length from x, height from y.
    /// </summary>
    private Vector3 ReEvaluateScale(Vector3 scale)
    {
        Vector3 value = Vector3.zero;
        value.x = widthVector.x != 1 ? widthVector.y != 1 ? scale.z : scale.y : scale.x;
        value.y = lenghtVector.x != 1 ? lenghtVector.y != 1 ? scale.z : scale.y : scale.x;
        value.z = heightVector.x != 1 ? heightVector.y != 1 ? scale.z : scale.y : scale.x;

        return value;
    }

    private void UpdateScale()
    {
        float editedValue = ((_fields[0]) as EntitySliderField).FieldValue;
        // Uniform mode sets all three axes to the single slider value.
        _tr.localScale = new Vector3(editedValue, editedValue, editedValue);

        currentScale = _tr.localScale;

    }

    private void UpdateWidth()
    {
        float editedValue = ((_fields[0]) as EntitySliderField).FieldValue;
        // Every axis whose widthVector component is 1 gets the slider value and the rest keep
        // their current scale. Width is always the first slider when present.
        _tr.localScale = new Vector3(widthVector.x != 1 ? _tr.localScale.x : editedValue, widthVector.y != 1 ? _tr.localScale.y : editedValue, widthVector.z != 1 ? _tr.localScale.z : editedValue);

        currentScale = _tr.localScale;

    }

    private void UpdateLength()
    {
        // Length's slider comes after width's, so its index is 1 only when a width slider exists.
        int sliderIndex = EditableWidth ? 1 : 0;
        float editedValue = ((_fields[sliderIndex]) as EntitySliderField).FieldValue;
        _tr.localScale = new Vector3(lenghtVector.x != 1 ? _tr.localScale.x : editedValue, lenghtVector.y != 1 ? _tr.localScale.y : editedValue, lenghtVector.z != 1 ? _tr.localScale.z : editedValue);
        currentScale = _tr.localScale;
    }

    private void UpdateHeight()
    {
        // Height comes after any width and length sliders, e.g. width off and length on gives
        // index 1.
        int sliderIndex = (EditableWidth ? 1 : 0) + (EditableLength ? 1 : 0);
        float editedValue = ((_fields[sliderIndex]) as EntitySliderField).FieldValue;
        _tr.localScale = new Vector3(heightVector.x != 1 ? _tr.localScale.x : editedValue, heightVector.y != 1 ? _tr.localScale.y : editedValue, heightVector.z != 1 ? _tr.localScale.z : editedValue);
        currentScale = _tr.localScale;

    }

    public List<EntityField> GetFields()
    {
        return _fields;
    }



    public DataModel SaveToDataModel()
    {
        return new EditableScaleDataModel(this);
    }

    public void LoadFromDataModel(string data)
    {
        JsonUtility.FromJson<EditableScaleDataModel>(data).LoadFromDataModel(this);
    }

    /// <summary>
    /// JsonUtility payload holding only the scale vector.
    /// </summary>
    class EditableScaleDataModel : DataModel
    {
        [SerializeField]
        private Vector3 _scale;

        public EditableScaleDataModel(EditableScale editable)
        {
            _scale = editable.currentScale;
        }

        public void LoadFromDataModel(EditableScale editable)
        {
            // Only the field changes here; the transform receives it when Initialize copies
            // currentScale into localScale.
            editable.currentScale = _scale;
        }
    }
}
