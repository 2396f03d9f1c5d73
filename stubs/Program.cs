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
                case "frame":
                    return Frame.FrameServer.Run(args);
                case "panel":
                    return Panel.ControlPanel.Run(args);
                default:
                    Console.Error.WriteLine("usage: Stubs.exe frame <port> [initial-values-file] | Stubs.exe panel <port> [initial-states-file]");
                    return 2;
            }
        }
    }
}
