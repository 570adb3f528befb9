/*
 * Declares read-write open and visible flags plus read-only custom-property collections for a
 * room.
 */
using System.Collections.Generic;

namespace udpkit.platform.photon.photon
{
	internal interface IPhotonRoomPropertiesInternal
	{
		bool IsOpen { get; set; }
		bool IsVisible { get; set; }
		System.Collections.Hashtable CustomRoomProperties { get; }
		HashSet<string> CustomRoomPropertiesInLobby { get; }
	}
}
