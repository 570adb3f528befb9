/*
 * Lets the player name a multiplayer session, proposing a random name on open, then goes on to
 * scene selection or starts the game.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreateSessionPanel : UiPanel {
    [SerializeField] InputField CreatedSessoinName = null;
    [SerializeField] Text sessoinNameText = null;

    public override void AfterOpen()
    {
        base.AfterOpen();
        if (string.IsNullOrEmpty( sessoinNameText.text ))
        {
            // Range(0, 10000) on ints gives 0 to 9999, padded to five digits; for example, 42
            // becomes "Session_00042".
            sessoinNameText.text = "Session_" + UnityEngine.Random.Range (  0 , 10000).ToString("00000" );
            CreatedSessoinName.text = sessoinNameText.text ;
        }
    }

    public void CreateClicked()
    {
        // The check reads the label text, not the input field.
        if(string.IsNullOrEmpty( sessoinNameText.text ))
        {
            EventManager.Trigger(Events.SessionNameIsMissing);
        }
        else
        {
            GameManager.CurrentSessionName = sessoinNameText.text;
            if (GameManager.ProjectSettings.projectScenes.enableSceneSelection)
                UIManager.Instance.OpenPanel(UI_Panels.SceneSelectionMainPanel);
            else
                GameManager.Instance.StartGame(SessionType.MultiPlayer);
        }
    }
}
