// The game scenes that the project scenes name (a room with its spawn point and content), and the
// prefabs that the code loads by name: the player characters and what the room instantiates.
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public static partial class Scenes
{
    static void MakeRoomPrefabs()
    {
        foreach (var name in new[] { "Male01-Player", "Male02-Player", "Female01-Player" })
            Resources.Add(name, Engine.Prefab(name, go =>
            {
                go.tag = "Player";
                go.layer = 9;
                go.AddComponent<Animator>();
                go.AddComponent<Rigidbody>();
                var body = go.AddComponent<BoxCollider>();
                body.size = new Vector3(0.5f, 1.8f, 0.5f);
                body.center = new Vector3(0, 0.9f, 0);
                go.AddComponent<RootMotion.FinalIK.LookAtIK>();
                go.AddComponent<RootMotion.FinalIK.FullBodyBipedIK>();
                go.AddComponent<OnFootController>();
                go.AddComponent<OnFootUiController>();
                Set(go.AddComponent<PlayerManager>(), "_cameraPivot", Make("CameraPivot", go.transform).transform);
                go.AddComponent<BoltEntity>();
                go.AddComponent<PlayerBehaviour>();
            }));
        Resources.Add("NameTag", Engine.Prefab("NameTag", go => Set(go.AddComponent<NameTag>(), "nametag", Make<TextMeshPro>("Name", go.transform))));
    }

    static void BuildRoom(string name)
    {
        FrameworkLoader();
        float size = name.EndsWith("Large") ? 40 : 20;
        var floor = Make<BoxCollider>("Floor");
        floor.size = new Vector3(size, 0.2f, size);
        floor.transform.position = new Vector3(0, -0.1f, 0);
        floor.tag = "Floor";
        foreach (var (wall, pos, rot) in new[] { ("WallN", Vector3.forward, 0f), ("WallS", Vector3.back, 180f), ("WallE", Vector3.right, 90f), ("WallW", Vector3.left, 270f) })
        {
            var box = Make<BoxCollider>(wall);
            box.size = new Vector3(size, 4, 0.2f);
            box.transform.position = pos * size / 2 + Vector3.up * 2;
            box.transform.rotation = Quaternion.Euler(0, rot + 180, 0);
            box.tag = "Wall";
        }
        Make<HashIDs>("GameController").tag = "GameController";
        Make<SpawnManager>("SpawnManager");
        Make<SpawnPoint>("SpawnPoint");

        var cam = Make<Camera>("Main Camera");
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 1.6f, -3);
        cam.gameObject.AddComponent<SphereCollider>().radius = 0.3f;
        cam.gameObject.AddComponent<OnFootCamController>();
        cam.gameObject.AddComponent<ShooterGameCamera>();
        cam.gameObject.AddComponent<FirstPersonMouseLook>();
        cam.gameObject.AddComponent<DroneCam>();
        cam.gameObject.AddComponent<CamManager>();
        var interactables = cam.gameObject.AddComponent<InteractablesSystem>();
        Set(interactables, "normalHitLayers", (LayerMask)(-1 & ~(1 << 9)));
        Set(interactables, "materialEditingHitLayers", (LayerMask)(-1 & ~(1 << 9)));
        Set(interactables, "minimumRangeToUseInteractables", 4f);

        Make<RoomManager>("RoomManager");
        Make<ImageContentLoader>("ImageContentLoader");
        InGameCanvas();
    }

    static T Panel<T>(Transform canvas, UI_Panels type, string name = null) where T : UiPanel
    {
        var panel = Make<T>(name ?? type.ToString(), canvas, false);
        panel.PanelType = type;
        return panel;
    }

    static void InGameCanvas()
    {
        var canvas = Make("InGameCanvas");
        canvas.AddComponent<CanvasScaler>();
        var t = canvas.transform;
        Panel<PausePanel>(t, UI_Panels.Pause);
        var hud = Panel<UiPanel>(t, UI_Panels.Interactions, "InteractionsHUD");
        hud.gameObject.SetActive(true);
        hud.gameObject.AddComponent<InteractionTipShower>();
        canvas.AddComponent<UIManager>();
    }
}
