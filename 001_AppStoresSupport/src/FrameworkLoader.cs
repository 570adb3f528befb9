/*
 * Makes sure the game and database managers exist when the scene loads by instantiating their
 * prefabs when no instance is registered. It also adds a notifications panel handler when the
 * project requires an internet connection and the scene has none.
 */
using UnityEngine;

public class FrameworkLoader : MonoBehaviour
{
    public GameManager gameMangerPrefab;
    public NotificationsPanelHandler notificationsPanelHandler;
    public DatabaseManager bManager;

    private void Awake()
    {
        if (GameManager.Instance == null)
            Instantiate(gameMangerPrefab);
            
        // if DatabaseManager is empty, then load it from prefab
        if (DatabaseManager.Instance == null)
            Instantiate(bManager);

        if (GameManager.ProjectSettings.internetConnectionRequired && FindObjectOfType<NotificationsPanelHandler>() == null)
        {
            Instantiate(notificationsPanelHandler);
            
        }
    }
}
