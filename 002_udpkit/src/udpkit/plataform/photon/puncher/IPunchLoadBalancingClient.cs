/*
 * Declares the punch connection states and the contract a load-balancing client fulfils for
 * punch-through: player identity, event sending, cleanup and punch outcome reports.
 */
using UdpKit;

namespace udpkit.plataform.photon.puncher
{
	enum PunchConnectionState {STARTED, SUCCESS, UNREACHABLE}
	
	public interface IPunchLoadBalancingClient 
	{
		void CleanUp();
		bool LocalPlayerIsMasterClient();		
		int LocalPlayerID();
		void CallOpRaiseEvent(int targetPlayer, byte messageCode, string message);	
		void OnPunchSuccess(int remotePlayerID, UdpEndPoint remoteEndPoint);
		void OnPunchFailed(int remotePlayerID);
	}	
}
