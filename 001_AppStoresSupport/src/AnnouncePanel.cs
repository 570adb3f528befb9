/*
 * Spawns one message object per call under the grid, which shows the given localization term for
 * three seconds.
 */
using UnityEngine;

public class AnnouncePanel : MonoBehaviour
{

    public GameObject MsgPrefab;
    public GameObject MessagesGrid;
    static float defaultMessageTime = 3f; // that is the time any message will be on the screen 

    public void DisplayMessage(string msg)
    {
        var msgGo = Instantiate(MsgPrefab);
        AnnouncedMsg msgObj = msgGo.GetComponent<AnnouncedMsg>();
        msgGo.transform.SetParent(MessagesGrid.transform);
        // SetParent keeps world values, so position and scale are reset to sit at the grid's
        // origin at unit scale.
        msgGo.transform.localPosition = new Vector3(0f, 0f, 0f);
        msgGo.transform.localScale = new Vector3(1, 1, 1);
        msgObj.Show(msg, defaultMessageTime);

    }
}
