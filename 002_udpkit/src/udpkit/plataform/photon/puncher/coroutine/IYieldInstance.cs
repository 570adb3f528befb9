using System.Collections;
using UnityEngine;
using udpkit.platform.dotnet;
using PhotonHashtable = ExitGames.Client.Photon.Hashtable;

namespace udpkit.plataform.photon.puncher.coroutine
{
	/// <summary>
	/// Marks a class which can be yielded in a coroutine.
	/// </summary>
	public interface IYieldInstance
	{
		/// <summary>
		/// Gets whether the <see cref="IYieldInstance"/> can continue execution.
		/// </summary>
		bool CanRun ();
	}
}
