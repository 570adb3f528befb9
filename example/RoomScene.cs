// The game scenes that the project scenes name (a room with its spawn point and content), and the
// prefabs that the code loads by name: the player characters and what the room instantiates.
using UnityEngine;

public static partial class Scenes
{
    static void MakeRoomPrefabs()
    {
        foreach (var name in new[] { "Male01-Player", "Male02-Player", "Female01-Player" })
            Resources.Add(name, Engine.Prefab(name, go => { go.tag = "Player"; go.AddComponent<Animator>(); go.AddComponent<Rigidbody>(); }));
    }

    static void BuildRoom(string name)
    {
        FrameworkLoader();
        var floor = Make<BoxCollider>("Floor");
        floor.size = new Vector3(20, 0.2f, 20);
        Make<SpawnPoint>("SpawnPoint").transform.position = new Vector3(0, 0.1f, 0);
    }
}
