/*
 * Interactable door whose ENTER interaction is always available and runs Teleport.
 */
using UnityEngine;
using I2.Loc;

public class TeleportDoor : Interactable
{

    [SerializeField] private string SceneToSwitch;
    [SerializeField] private string HotSpotToTeleport;


    public void Teleport()
    {
        print("teleporting!");
        // Which fields are filled decides the action: both means load the scene then teleport
        // there, only a scene means load it, only a hotspot means teleport within the current
        // scene, and neither just logs a message.
        if (!StringUtilities.IsNullOrEmpty(SceneToSwitch) && !StringUtilities.IsNullOrEmpty(HotSpotToTeleport))
        {
            NavigationManager.Instance.SwitchSceneThenTeleport(SceneToSwitch, HotSpotToTeleport);
        }
        else if (!StringUtilities.IsNullOrEmpty(SceneToSwitch))
        {
            NavigationManager.Instance.SwitchScene(SceneToSwitch);
        }
        else if (!StringUtilities.IsNullOrEmpty(HotSpotToTeleport))
        {
            NavigationManager.Instance.Teleport(HotSpotToTeleport);
        }
        else
        {
            Debug.Log("<color=red>Empty Door:</color> Door doesn't have a scene name or Hotspot name");
        }

    }

    public override void InitializeInteractions() {
		Interaction1 = new Interaction("ENTER", InteractionIconName.Default, Teleport, InteractCheck);
    }

    private bool InteractCheck() {
        return true;
    }
}
