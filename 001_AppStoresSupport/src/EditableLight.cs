/*
 * Treats a group of Light components as one editable light with colour, intensity, cone angle and
 * range. Initialize seeds the edit fields from the first light only. Each field callback then
 * writes its value to every light in the array. Saving also reads only the first light, while
 * loading writes the stored values to all lights, which keeps the group in step. Every path
 * indexes _lights[0], so the array needs at least one element.
 */
using System.Collections.Generic;
using UnityEngine;

public class EditableLight : MonoBehaviour, ISaveable, IEditable
{
    [SerializeField] private Light[] _lights;
    private bool initialized = false;
    /// <summary>
    /// This snapshot comes from _lights[0] alone, on the rule that every light in the group shares
    /// the same settings.
    /// </summary>
    private class EditableLightDataModel : DataModel
    {
        [SerializeField] private Color _lightColor;
        [SerializeField] private float _lightIntenstiy;
        [SerializeField] private float _lightAngle;
        [SerializeField] private float _lightRange;
        public EditableLightDataModel(EditableLight editable)
        {
            _lightColor = editable._lights[0].color;
            _lightIntenstiy = editable._lights[0].intensity;
            _lightAngle = editable._lights[0].spotAngle;
            _lightRange = editable._lights[0].range;
        }

        public void LoadFromDataModel(EditableLight editable)
        {
            for (int i = 0; i < editable._lights.Length; i++)
            {
                editable._lights[i].color = _lightColor;
                editable._lights[i].intensity = _lightIntenstiy;
                editable._lights[i].spotAngle = _lightAngle;
                editable._lights[i].range = _lightRange;
            }
        }
    }

    #region IEditable
    private List<EntityField> _fields = new List<EntityField>();

    // Where this will be placed in the list  
    [SerializeField] private int _editPanelOrder;
    public int GetOrder { get => _editPanelOrder; }
    #endregion

    private void Start()
    {
        Initialize();
    }

    public void Initialize()
    {
        if (initialized)
            return;

        // Each Update method reads its field by list position (0 colour, 1 intensity, 2 cone, 3
        // range), so this order fixes those indices. The starting values are taken from
        // _lights[0].
        _fields = new List<EntityField>()
        {
            new EntityColorField("LightColor",UpdateLightColor,true,_lights[0].color,ColorGroupName.LightColors),
            new EntitySliderField("LightIntensity",UpdateLightIntensity,true,false,0,5,_lights[0].intensity),
            new EntitySliderField("LightCone",UpdateLightAngle,true,false,5,90,_lights[0].spotAngle),
            new EntitySliderField("LightRange",UpdateLightRange,true,false,1,100,_lights[0].range),
        };

        initialized = true;
    }

    /// <summary>
    /// The value is read from the field on each pass and written to every light, so all lights end
    /// with the same colour.
    /// </summary>
    private void UpdateLightColor()
    {
        for (int i = 0; i < _lights.Length; i++)
        {
            _lights[i].color = (_fields[0] as EntityColorField).FieldColor;
        }
    }

    private void UpdateLightIntensity()
    {
        for (int i = 0; i < _lights.Length; i++)
        {
            _lights[i].intensity = (_fields[1] as EntitySliderField).FieldValue;
        }
    }

    private void UpdateLightAngle()
    {
        for (int i = 0; i < _lights.Length; i++)
        {
            _lights[i].spotAngle = (_fields[2] as EntitySliderField).FieldValue;
        }
    }

    private void UpdateLightRange()
    {
        for (int i = 0; i < _lights.Length; i++)
        {
            _lights[i].range = (_fields[3] as EntitySliderField).FieldValue;
        }
    }
    #region Editables
    public List<EntityField> GetFields()
    {
        return _fields;
    }

    public DataModel SaveToDataModel()
    {
        return new EditableLightDataModel(this);
    }

    public void LoadFromDataModel(string data)
    {
        JsonUtility.FromJson<EditableLightDataModel>(data).LoadFromDataModel(this);
    }

    #endregion
}
