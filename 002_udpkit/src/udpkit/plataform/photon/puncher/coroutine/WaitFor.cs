/*
 * Yield instance that lets a coroutine resume once strictly more than the given milliseconds have
 * passed since construction; WaitFor(100) first allows running at 101 ms.
 */
using System.Diagnostics;

namespace udpkit.plataform.photon.puncher.coroutine
{
    internal class WaitFor : IYieldInstance
    {
        private Stopwatch stopwatch;
        private long waitTime;

        public WaitFor(long waitMillis)
        {
            this.waitTime = waitMillis;
            this.stopwatch = new Stopwatch();
            this.stopwatch.Start();
        }

        public bool CanRun()
        {
            return stopwatch.ElapsedMilliseconds > waitTime;
        }
    }
}
