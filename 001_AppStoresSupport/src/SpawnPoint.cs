/*
 * Registers itself with SpawnManager at Start and places objects at its own rotation with a random
 * horizontal offset.
 */
using UnityEngine;

public class SpawnPoint : MonoBehaviour
{
    [SerializeField] float spawnDistance = 0.5f;

    void Start()
    {
        SpawnManager.Instance.RegisterPoint(this);
    }

    public void MoveGameObjectHere(GameObject go)
    {
        go.transform.position = transform.position + GetRandomExtraPosition();
        go.transform.rotation = transform.rotation;
    }

    Vector3 GetRandomExtraPosition()
    {
        // With spawnDistance 0.5 each axis gets 0 to 1.5, then a coin flip on Random.Range(0, 2)
        // negates it, giving -1.5 to 1.5.
        float xPos = Random.Range(0f, spawnDistance + 1f);
        float zPos = Random.Range(0f, spawnDistance + 1f);

        if (Random.Range(0, 2) == 0) xPos *= -1;
        if (Random.Range(0, 2) == 0) zPos *= -1;

        return new Vector3(xPos, 0f, zPos);
    }
}
