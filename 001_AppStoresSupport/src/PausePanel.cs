/*
 * Pause menu panel. Initialize attaches its input controller. Opening switches input to the
 * in-game menu scheme and hides the exit button on mobile, and closing returns input to the
 * character scheme.
 */
using UnityEngine;

public class PausePanel : GroupPanel
{
	[SerializeField]
	private GameObject exitButton;

	public override void Initialize ()
	{
		gameObject.AddComponent<PausedMenuController>();
	}
	public override void AfterOpen()
	{
		InputTransmitter.Instance.ChangeActiveScheme(ControllerScheme.InGameMenu);
		if (GameManager.IsMobilePlatform)
			exitButton.SetActive(false);
	}

	public override void AfterClose()
	{
		InputTransmitter.Instance.ChangeActiveScheme(ControllerScheme.Character);
	}
}
