/*
 * Reads chat input into flags that the chat panel polls, and is registered for the ChatWindow
 * scheme only. Back calls UIManager.BackPressed once and sets InputManager's shared cooldown,
 * which blocks repeats while it is set.
 */
using UnityEngine;
using CustomInput = RewiredConsts.Action;

public class ChatUiController : VirtualController
{
	public bool OpenChatPressed;
	public bool SubmitPressed;

	internal override void SetAllowedSchemes()
	{
		AllowedSchemes.Add(ControllerScheme.ChatWindow);
	}

	internal override void ReadInput()
	{
		OpenChatPressed = input.GetButtonUp(CustomInput.Chat);
		SubmitPressed= input.GetButtonDown(CustomInput.Return);
		if (input.GetButtonDown(CustomInput.Back) && !InputManager.Instance.ButtonCooldown)
		{
			InputManager.Instance.ButtonCooldown = true;
			UIManager.Instance.BackPressed();
		}
    }

	internal override void ShutOffController()
	{
		OpenChatPressed = false;
		SubmitPressed = false;
    }
}
