using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using Firebase.Database;
using UnityEngine;

/// <summary>
/// The room's manager: on entering, it rebuilds the saved room (SaveManager's record) and then
/// raises Events.OnLoadComplete. It also keeps, by entity name, the editables of the last built
/// entity, which new copies of that entity start from.
/// </summary>
public class RoomManager : MonoBehaviour
{
    public static RoomManager Instance;

    private static Dictionary<string, EditablesList> savedLists = new Dictionary<string, EditablesList>();

    /// <summary>
    /// True when some Buyable in the room has a product.
    /// </summary>
    public bool HasBuyableItems
    {
        get
        {
            foreach (Buyable buyable in FindObjectsOfType<Buyable>())
            {
                if (!StringUtilities.IsNullOrEmpty(buyable.ProductID))
                {
                    return true;
                }
            }
            return false;
        }
    }

    public static void RegisterFieldList(string entityName, EditablesList list)
    {
        savedLists[entityName] = list;
    }

    /// <summary>
    /// Null when no entity of that name was built in this room yet.
    /// </summary>
    public static EditablesList GetSavedList(string entityName)
    {
        EditablesList list;
        savedLists.TryGetValue(entityName, out list);
        return list;
    }

    private void Awake()
    {
        Instance = this;
        savedLists.Clear();
    }

    private void Start()
    {
        StartCoroutine(LoadRoom());
    }

    /// <summary>
    /// Waits a frame first, so the objects that listen for OnLoadComplete in Start have subscribed.
    /// </summary>
    private IEnumerator LoadRoom()
    {
        yield return null;
        if (!StringUtilities.IsNullOrEmpty(GameManager.RoomID))
        {
            Task<DataSnapshot> task = SaveManager.GetSaveReference(GameManager.RoomID).GetValueAsync();
            yield return new WaitUntil(() => task.IsCompleted);
            if (task.Result.Exists)
            {
                Load(JsonUtility.FromJson<SaveManager.RoomSave>((string)task.Result.Value));
            }
        }
        EventManager.Trigger(Events.OnLoadComplete);
    }

    private void Load(SaveManager.RoomSave save)
    {
        for (int i = 0; i < save.entities.Count; i++)
        {
            SaveManager.SavedObject saved = save.entities[i];
            PlacedEntity entity = Instantiate(GameManager.BuildingSettings.GetEntity(saved.name), saved.position, saved.rotation);
            entity.transform.localScale = saved.scale;
            LoadComponents(entity.gameObject, saved);
        }

        // Scene objects are found by their path among the objects holding saveables.
        Dictionary<string, GameObject> sceneObjects = new Dictionary<string, GameObject>();
        foreach (MonoBehaviour behaviour in FindObjectsOfType<MonoBehaviour>())
        {
            if (behaviour is ISaveable && behaviour.GetComponentInParent<PlacedEntity>() == null)
            {
                sceneObjects[SaveManager.GetPath(behaviour.transform)] = behaviour.gameObject;
            }
        }
        for (int i = 0; i < save.objects.Count; i++)
        {
            GameObject sceneObject;
            if (sceneObjects.TryGetValue(save.objects[i].name, out sceneObject))
            {
                SaveableMonoBehaviour saveable = sceneObject.GetComponent<SaveableMonoBehaviour>();
                if (saveable == null)
                {
                    saveable = sceneObject.AddComponent<SaveableMonoBehaviour>();
                }
                saveable.isUserGenerated = true;
                LoadComponents(sceneObject, save.objects[i]);
            }
        }
    }

    /// <summary>
    /// Each saveable takes its own data, matched by type name, and is then initialized with it.
    /// </summary>
    private void LoadComponents(GameObject obj, SaveManager.SavedObject saved)
    {
        foreach (ISaveable saveable in obj.GetComponents<ISaveable>())
        {
            SaveManager.SavedComponent component = saved.components.Find(c => c.type == saveable.GetType().Name);
            if (component != null)
            {
                saveable.LoadFromDataModel(component.data);
                saveable.Initialize();
            }
        }
    }
}
