// Entry point of the stand-ins that run as programs (see README).
using System;

namespace Stubs
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            switch (args.Length > 0 ? args[0] : "")
            {
                case "panel":
                    return Panel.ControlPanel.Run(args);
            }
            Console.Error.WriteLine("usage: Stubs.exe frame <port> [initial-values-file]");
            return 2;
        }
    }
}
