// Entry point of the stand-ins that run as programs (see README).
using System;

namespace Stubs
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.Error.WriteLine("usage: Stubs.exe frame <port> [initial-values-file]");
            return 2;
        }
    }
}
