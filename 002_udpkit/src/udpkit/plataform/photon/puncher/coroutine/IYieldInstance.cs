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
