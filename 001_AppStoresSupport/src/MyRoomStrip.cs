/*
 * Displays one of the rooms as a list row. UpdateRoom receives the room dictionary from
 * MyRoomsPanel. The public toggle writes status into that same dictionary and saves it through the
 * panel, and the build, edit and delete buttons start an authoring session or open the matching
 * panel for this room.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MyRoomStrip : MonoBehaviour
{
    [SerializeField] private Text roomName;
    
    [SerializeField] private Toggle isPublicToggle;

    [SerializeField] private I2.Loc.Localize toggleText;

    public Button EditButton;

    private Dictionary<string, object> room;

    public void UpdateRoom(Dictionary<string, object> room)
    {
        this.room = room;
        roomName.text = ArabicSupport.ArabicFixer.Fix((string)this.room["roomName"], true, false);
        // A status of "0" means public, and any other value means private.
        isPublicToggle.isOn = (string)room["status"] == "0";
        toggleText.SetTerm((string)room["status"] == "0"?"isPublic":"isPrivate");
    }

    private void Start() {
        // Start runs after the UpdateRoom call that the panel makes right after Instantiate, so
        // setting isOn there does not trigger this save.
        isPublicToggle.onValueChanged.AddListener((isOn) => {
            room["status"] = isOn?"0": "1";
            UIManager.Instance.GetPanel<MyRoomsPanel>().SetRoomStatus(room);
        });
    }


    public void BuildClicked()
    {
        GameInstance gameInstance = new GameInstance();
        // A missing store key gives null here, but theme, size and roomID must be present, or the
        // indexer throws KeyNotFoundException.
        gameInstance.ShopifyAccessToken = (string)room.GetValueOrDefault("accessToken", null);
        gameInstance.ShopifyStoreURL = (string)room.GetValueOrDefault("shopDomain", null);
        gameInstance.SceneName = RoomUtils.GetSceneName((string)room["theme"], (string)room["size"]);
        gameInstance.RoomID = (string)room["roomID"];
        gameInstance.IsAuthorMode = true;
        gameInstance.SessionType = SessionType.SinglePlayer;
        gameInstance.IsLoadingNewScene = true;
        GameManager.Instance.SetupGame(gameInstance);
        GameManager.Instance.StartGame();
    }
    public void EditClicked()
    {
        UIManager.Instance.GetPanel<EditRoomPanel>().Open(room);
    }
    public void DeleteClicked()
    {
        UIManager.Instance.GetPanel<DeleteRoomConfirmation>().SetTargetID((string)room["roomID"]);
        UIManager.Instance.GetPanel<DeleteRoomConfirmation>().Open();
    }
}
