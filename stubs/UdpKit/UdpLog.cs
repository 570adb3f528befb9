// Stands in for UdpKit's UdpLog: formatted lines written through Writer (the console by default).
using System;

namespace UdpKit
{
    public static class UdpLog
    {
        public static Action<string> Writer = Console.WriteLine;

        public static void Info(string format, params object[] args) => Writer(string.Format(format, args));
    }
}
