/*
 * Runs cooperative coroutines: StartCoroutine adds an enumerator and advances it to its first
 * yield, and each Service call resumes the ones whose yielded IYieldInstance reports CanRun,
 * dropping any that yield null or finish.
 */
using System.Collections.Generic;

namespace udpkit.plataform.photon.puncher.coroutine
{
	internal static class RoutineManager
	{
		private static List<IEnumerator<IYieldInstance>> methods = new List<IEnumerator<IYieldInstance>> ();
		private static List<IEnumerator<IYieldInstance>> markRemove = new List<IEnumerator<IYieldInstance>>();

		public static void StartCoroutine(IEnumerator<IYieldInstance> enumerator)
		{
		    if (enumerator == null)
                return;
		    lock (methods)
		    {
		        methods.Add(enumerator);
		        enumerator.MoveNext();
		    }
		}
	
		public static void Service()
		{   
		    markRemove.Clear();
            
           
			lock (methods) {
				foreach (var item in methods)
				{
					var current = item.Current;
					if(current == null)
					{
						markRemove.Add(item);
					}
					else if(current.CanRun())
					{
						if(!item.MoveNext())
						{
							markRemove.Add(item);
						}
					}
				}
												
				// Removal waits until the loop ends because changing methods while enumerating it
				// would throw.
				foreach(var item in markRemove)
				{											
					methods.Remove(item);
				}
            }            
		}
	}
}
