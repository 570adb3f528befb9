using System;
using System.Collections.Generic;
using Firebase.Database;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Keeps the author's changes to the room. UpdateSaveData takes a snapshot of the built entities
/// and of the scene objects marked user generated, with every ISaveable's DataModel on them;
/// CommitSaveToDataBase writes the last snapshot, as JSON text, to Rooms/&lt;roomID&gt;/save.
/// RoomManager reads it back on entering the room.
/// </summary>
public static class SaveManager
{
    [Serializable]
    public class SavedComponent
    {
        public string type;
        public string data;
    }

    /// <summary>
    /// An entity by its EntityName, or a scene object by its path of names from the root.
    /// </summary>
    [Serializable]
    public class SavedObject
    {
        public string name;
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 scale;
        public List<SavedComponent> components = new List<SavedComponent>();
    }

    [Serializable]
    public class RoomSave
    {
        public List<SavedObject> entities = new List<SavedObject>();
        public List<SavedObject> objects = new List<SavedObject>();
    }

    private static RoomSave _pendingSave;

    public static DatabaseReference GetSaveReference(string roomID)
    {
        return FirebaseDatabase.DefaultInstance.RootReference.Child("Rooms").Child(roomID).Child("save");
    }

    public static void UpdateSaveData()
    {
        _pendingSave = CollectSaveData(null);
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so the snapshot leaves the object out itself.
    /// </summary>
    public static void DestroyAndSave(GameObject entity)
    {
        Object.Destroy(entity);
        _pendingSave = CollectSaveData(entity);
    }

    /// <summary>
    /// Writes nothing when nothing changed since the last commit.
    /// </summary>
    public static void CommitSaveToDataBase()
    {
        if (_pendingSave == null)
        {
            return;
        }
        GetSaveReference(GameManager.RoomID).SetValueAsync(JsonUtility.ToJson(_pendingSave));
        _pendingSave = null;
    }

    /// <summary>
    /// Entities count once built (an entity still being placed for the first time is left out).
    /// </summary>
    private static RoomSave CollectSaveData(GameObject left)
    {
        RoomSave save = new RoomSave();
        foreach (PlacedEntity entity in Object.FindObjectsOfType<PlacedEntity>())
        {
            if (entity.EntityBuilt && entity.gameObject != left)
            {
                save.entities.Add(SaveObject(entity.gameObject, entity.EntityName));
            }
        }
        foreach (SaveableMonoBehaviour saveable in Object.FindObjectsOfType<SaveableMonoBehaviour>())
        {
            if (saveable.isUserGenerated && saveable.GetComponentInParent<PlacedEntity>() == null)
            {
                save.objects.Add(SaveObject(saveable.gameObject, GetPath(saveable.transform)));
            }
        }
        return save;
    }

    private static SavedObject SaveObject(GameObject go, string name)
    {
        SavedObject saved = new SavedObject
        {
            name = name,
            position = go.transform.position,
            rotation = go.transform.rotation,
            scale = go.transform.localScale
        };
        foreach (ISaveable saveable in go.GetComponents<ISaveable>())
        {
            saved.components.Add(new SavedComponent { type = saveable.GetType().Name, data = JsonUtility.ToJson(saveable.SaveToDataModel()) });
        }
        return saved;
    }

    public static string GetPath(Transform tr)
    {
        return tr.parent == null ? tr.name : GetPath(tr.parent) + "/" + tr.name;
    }
}
