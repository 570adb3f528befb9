/*
 * Moves TeleportedPlayer to hotspots registered by name, or changes scene. It can leave a
 * TeleportAfterLoadScene object behind that teleports once the new scene has loaded. ChangeScene
 * is virtual: here it records the scene on GameManager and restarts the session with the current
 * session type, while subclasses can load scenes another way.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class NavigationManager : MonoBehaviour {
    private static NavigationManager instance;
    public static NavigationManager Instance {
        get {
            // A destroyed instance compares equal to null in Unity, so after a scene change this
            // lookup runs again and finds the new scene's manager.
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(NavigationManager)) as NavigationManager;
            }
            return instance;
        }
    }
    public GameObject TeleportedPlayer;
    List<HotspotPosition> availableHotspots = new List<HotspotPosition>();

    internal void RegisterHotSpot(HotspotPosition hotspotPosition)
    {
        availableHotspots.Add(hotspotPosition);
    }

    public void Teleport(string positionName) {
        TeleportedPlayer.transform.position = GetHotspotPosition(positionName);
    }
    public void SwitchScene(string sceneName) {
        ChangeScene(sceneName);

    }
    
	private Vector3 GetHotspotPosition(string name)
	{
		foreach(var pos in availableHotspots)
		{
            if (pos.Name == name)
            {
                return pos.transform.position;
            }
		}
		// Names are matched exactly and the first registered match wins; an unknown name throws
		// instead of moving the player.
		throw new System.Exception("there is no Hot spot called "+name);
	}

    public void SwitchSceneThenTeleport(string sceneName, string hotSpotName)
    {
        // The helper object carries the hotspot name across the scene change, because this
        // manager's hotspot list belongs to the current scene.
        CreateNewSceneTeleporter(hotSpotName);
        ChangeScene(sceneName);
    }

    private void CreateNewSceneTeleporter(string hotSpot) {
        GameObject newTeleportHandler = new GameObject();
        GameObject.Instantiate(newTeleportHandler);
        newTeleportHandler.AddComponent<TeleportAfterLoadScene>();
        newTeleportHandler.GetComponent<TeleportAfterLoadScene>().HotSpotToJumpTo = hotSpot;
    }

    public virtual void ChangeScene(string sceneName) {
        GameManager.SelectedScene = sceneName;
        GameManager.Instance.StartGame(GameManager.SessionType);
    }
}
