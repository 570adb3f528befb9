/*
 * Collects spawn points as they register and spawns the currently selected character at a random
 * one, through Bolt when connected and locally otherwise. With spawnOnStart, spawning waits one
 * frame after Start, so points that register in their own Start are already in the list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class SpawnManager : MonoBehaviour
{
    public static SpawnManager Instance;

    [SerializeField] bool spawnOnStart = true;

    List<SpawnPoint> spawnPoints = new List<SpawnPoint>();

    void Awake()
    {
        Instance = this;
    }


    void Start()
    {
        if (spawnOnStart == true)
        {
            StartCoroutine(SpawnAfterStart());
        }
    }


    public void RegisterPoint(SpawnPoint sp)
    {
        spawnPoints.Add(sp);
    }

    [ContextMenu("spawn Random")]
    public void SpawnCurrentlySelectedAvatar()
    {
        var spawnPoint = GetEmptyPoint();
        GameObject spawnedAvatar = InstantiateSpawnedGameObject();
        spawnPoint.MoveGameObjectHere(spawnedAvatar);
        if (NavigationManager.Instance != null) NavigationManager.Instance.TeleportedPlayer = spawnedAvatar;
    }

    GameObject InstantiateSpawnedGameObject()
    {
        GameObject avatar;
        if (BoltNetwork.isConnected)
            avatar = BoltNetwork.Instantiate(Resources.Load<GameObject>(GameManager.CurrentSelectedCharacter)).gameObject;
        else
            avatar = Instantiate(Resources.Load<GameObject>(GameManager.CurrentSelectedCharacter));
        return avatar;

    }

    SpawnPoint GetEmptyPoint()
    {
        // Integer Random.Range excludes the upper bound, so the index runs from 0 to Count-1; at
        // least one point must be registered.
        return spawnPoints[Random.Range(0, spawnPoints.Count)];
    }

    IEnumerator SpawnAfterStart()
    {
        // Waiting a frame lets every SpawnPoint.Start run first, since Start order between objects
        // is not fixed.
        yield return null;
        if (spawnPoints.Count != 0)
        {
            SpawnCurrentlySelectedAvatar();
        }
    }
}
