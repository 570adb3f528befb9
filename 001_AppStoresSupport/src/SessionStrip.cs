using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UdpKit;
using Bolt;

public class SessionStrip : MonoBehaviour
{
	[SerializeField] private Text sessionName;

	[SerializeField] private Button joinButton;

	private KeyValuePair<System.Guid, UdpSession> session;

	private RoomProtocolToken token;

	/// <summary>
	/// The list entry shows the host name; joining uses the stored session and takes its room and scene.
	/// </summary>
	public void UpdateSession(KeyValuePair<System.Guid, UdpSession> s)
	{
		session = s;
		token = session.Value.GetProtocolToken() as RoomProtocolToken;
        sessionName.text = session.Value.HostName;
	}

	public void JoinClicked()
	{
		EventManager.Trigger (Events.JoiningSessionStarted);
		// Joined sessions are never in author mode.
		GameManager.IsAuthorMode = false;
		GameManager.RoomID = token.RoomID;
		GameManager.SelectedScene = token.SceneName;
		BoltNetwork.Connect (session.Value);
	}
}
