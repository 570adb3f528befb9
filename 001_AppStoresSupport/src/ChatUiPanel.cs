/*
 * A floating text-chat panel over Dissonance: it sends typed lines to a channel, shows incoming
 * messages as stacked text entries, and fades out when idle. Initialize must run before Update,
 * because it creates the ChatUiController whose SubmitPressed flag Update polls. Opening saves the
 * active input scheme and switches to the chat scheme; leaving typing mode or finishing the fade
 * restores the saved one. While typing, the idle timer is frozen. Once the timer passes
 * autohideTime, the canvas alpha drains each frame until it reaches zero and the panel closes.
 */
using Dissonance;
using Dissonance.Networking;
using System.Collections.Generic;
using ArabicSupport;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ChatUiPanel : UiPanel
{
	public override ControllerScheme SchemeChangedToOnOpen { get { return ControllerScheme.ChatWindow; } }
	
	[SerializeField]
	private float hideSpeed = 0.05f;
	[SerializeField]
	private InputField inputField;
	[SerializeField]
	private Text arabicFixerTextField;
	[SerializeField]
	private GameObject _textLogPrefab;
	[SerializeField]
	private Transform _chatBoxTr;

	private DissonanceComms _comms;
	private readonly Queue<ChatLogEntry> _entries = new Queue<ChatLogEntry>();
	private string _targetChannel;
	private float _heightLimit;
	private Color placeholderColor;
	private bool isTyping = false;
	private ChatUiController input;
	[SerializeField]
	private float autohideTime = 2f;
	private Color transparentColor = new Color(0, 0, 0, 0);
	private CanvasGroup panelCanvas;
	private float autohideTimer;
	private bool isFading;
	private int pressedCounter;
	private ControllerScheme lastSchemeBeforeOpen;

	public override void Initialize()
	{
		input = gameObject.AddComponent<ChatUiController>();
        placeholderColor = inputField.placeholder.color;
        

		// Keeps a comms object that is already assigned, otherwise searches the scene. Without
		// one, sent lines still appear in the local log but go nowhere.
		_comms = _comms ?? FindObjectOfType<DissonanceComms>();

        if (_comms != null)
        {
            _comms.Text.MessageReceived += OnMessageReceived;
        }
		

		panelCanvas = GetComponent<CanvasGroup>();
		if (!Application.isEditor)
            inputField.onEndEdit.AddListener(OnInputEndEdit);
	}

	//actions we are interested in reacting to
	private void Update()
	{
		HandleAutoClosing();
		PerformInputLogic();
	}

    public void OpenInTypingMode()
    {
        UIManager.Instance.OpenFloatingPanel(this);
        EnterTypingMode();
    }

	public override void AfterOpen()
	{
		ShowPanel();
		ActivateChatControlScheme();
	}

	private void ActivateChatControlScheme()
	{
		lastSchemeBeforeOpen = InputTransmitter.Instance.GetCurrentScheme();
		InputTransmitter.Instance.ChangeActiveScheme(SchemeChangedToOnOpen);
	}

	private void DeactivateChatControlScheme()
	{
		InputTransmitter.Instance.ChangeActiveScheme(lastSchemeBeforeOpen);
	}

	public override void AfterClose()
	{
		EventSystem.current.SetSelectedGameObject(null);

	}

	private void ShowPanel()
	{
		panelCanvas.alpha = 1f;
		autohideTimer = 0;
		isFading = false;
	}

	private void HandleAutoClosing()
	{
		if (isTyping)
		{
			return;
		}

		autohideTimer += Time.deltaTime;

		// The timer isn't reset here, so once it passes the limit StartFading runs every frame
		// until ShowPanel zeroes the timer.
		if (autohideTimer > autohideTime)
		{
			StartFading();
		}

		if (isFading)
		{
			FadeAway();
		}
	}

	private void StartFading()
	{
		isTyping = false;
		isFading = true;
	}

	private void FadeAway()
	{
		if (panelCanvas.alpha > 0)
		{
			DecreasePanelAlpha();
		}
		else
		{
			UIManager.Instance.CloseFloatingPanel(this);
			// Restores the scheme saved on open, unless typing mode already did.
			if (InputTransmitter.Instance.SchemeIsActive(SchemeChangedToOnOpen)) DeactivateChatControlScheme();
		}
	}

	private void DecreasePanelAlpha()
	{
		panelCanvas.alpha = Mathf.Clamp01(panelCanvas.alpha - Time.deltaTime * hideSpeed);
	}

	private void PerformInputLogic()
	{
		if (input.SubmitPressed)
		{
			// Return with an empty field toggles typing mode; with text in the field it sends the
			// text.
			if (StringUtilities.IsNullOrEmpty(inputField.text))
			{
				print("submit pressed");
				if (isTyping)
				{
					ExitTypingMode();
				}
				else
				{
					EnterTypingMode();
				}
			}
			else
			{
				SubmitNewMsg(inputField.text);
			}
		}
	}

	private void SubmitNewMsg(string message)
	{
		// Text is reshaped for Arabic before sending, so receivers get the already fixed string.
		message = ArabicFixer.Fix(message, true, false);
		if (_comms != null)
		{
			_comms.Text.Send(_targetChannel, message);
		}
		
		AddMessage($"<color=#FFCE00FF>Me</color> ({_targetChannel}): {message}", Color.white);
		
		ExitTypingMode();
	}

	public void OnMessageReceived(TextMessage message)
	{
		if (_comms != null && message.Sender == _comms.LocalPlayerName)
		{
			return;
		}

		// Sender names are cut to at most 10 characters: a 14-character name shows its first 10,
		// and a 4-character name stays whole.
		var senderName = message.Sender.Substring(0, Mathf.Min(10, message.Sender.Length));
		// Room messages show their room. Others are labelled "Whisper".
		var msgFormat = $"<color=#0000ffff>{senderName}</color> ({(message.RecipientType == ChannelType.Room ? message.Recipient : "Whisper")}): {message.Message}";
		AddMessage(msgFormat, Color.white);
		// A message that arrives while the panel is hidden reopens it.
		if (!isVisible)
		{
			UIManager.Instance.OpenFloatingPanel(this);
		}
	}

	private void AddMessage(string message, Color color)
	{
		var textLog = Instantiate(_textLogPrefab, _chatBoxTr);
		var txt = textLog.GetComponent<Text>();
		txt.text = message;
		txt.color = color;
		// Height is set to the text's preferred height so multi-line messages get room; an x of 0
		// leaves width to the anchors.
		txt.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, txt.preferredHeight);
		txt.GetComponent<RectTransform>().anchoredPosition += new Vector2(0f, 3f);
		_entries.Enqueue(new ChatLogEntry(txt));
		// Every entry, including the new one, moves up by the new message's height, so older lines
		// are pushed above it.
		foreach (var entry in _entries)
		{
			entry.Transform.anchoredPosition += new Vector2(0, txt.preferredHeight);
		}
	}

	private void EnterTypingMode()
	{
		isTyping = true;
		ShowPanel();
		// Typing mode always targets the "Global" channel.
		ActivateInputField("Global");
    }

	private void ActivateInputField(string channel)
	{
		inputField.gameObject.SetActive(true);
		_targetChannel = channel;
		inputField.Select();
		inputField.ActivateInputField();
		inputField.placeholder.color = transparentColor;
	}

	private void ExitTypingMode()
	{
		// AfterClose is reused here only to clear the event system's selection.
		AfterClose();
		StartFading();
		ClearInputField();
		inputField.gameObject.SetActive(false);
		// Restores the scheme that was saved when the panel opened.
		DeactivateChatControlScheme();
	}

	private void ClearInputField()
	{
		inputField.text = string.Empty;
		arabicFixerTextField.text = string.Empty;
		inputField.placeholder.color = placeholderColor;
    }

    private void OnInputEndEdit(string msg)
	{
		// An edit ended with no text sends nothing and only leaves typing mode.
		if (StringUtilities.IsNullOrEmpty(msg))
			ExitTypingMode();
		else
			SubmitNewMsg(msg);
	}

	/// <summary>
	/// Wraps one message's Text so its RectTransform can be moved up when newer messages arrive.
	/// </summary>
	private class ChatLogEntry
	{
		private readonly Text _txt;
		private readonly RectTransform _transform;
		private float _transitionProgress;

		public ChatLogEntry(Text txt)
		{
			_txt = txt;
			_transform = txt.rectTransform;
		}

		public RectTransform Transform
		{
			get { return _transform; }
		}
	}
}
