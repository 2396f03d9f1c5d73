/*
 * Helpers for building a system device DID from a component and a suite, for deleting files and
 * directory trees after clearing their attributes, and string constants passed as trace
 * categories.
 */
using System;
using System.IO;

namespace Devices.Shared
{
    public class Support
    {
        public delegate void Action();

        public static CplClient.E_DID GetSystemDID(CplClient.E_SystemComponents system, CplClient.E_SuiteIDType suiteID)
        {
            // The DID is kSystemListBase + suiteID × 256 + system, so each suite step moves the ID
            // by 256; suite 2 and component 5 give the base + 517.
            CplClient.E_DID id = (CplClient.E_DID)(Int32)CplClient.E_SystemType.kSystemListBase + (Int32)suiteID * 256 + (Int32)system;

            return id;
        }

        public static void DeleteDirectory(string targetDir)
        {
            string[] files = Directory.GetFiles(targetDir);
            string[] dirs = Directory.GetDirectories(targetDir);

            if (files != null)
            {
                foreach (string file in files)
                {
                    // Attributes are reset to Normal first because File.Delete fails on read-only
                    // files.
                    File.SetAttributes(file, FileAttributes.Normal);
                    File.Delete(file);
                }
            }

            if (dirs != null)
            {
                foreach (string dir in dirs)
                {
                    DeleteDirectory(dir);
                }
            }

            Directory.Delete(targetDir, true);

            files = null;
            dirs = null;
        }

        public static void DeleteFile(string targetFile)
        {
            File.SetAttributes(targetFile, FileAttributes.Normal);
            File.Delete(targetFile);
        }
    }

    public class LogLevel
    {
        public const string OFF = "OFF";
        public const string WARNING = "WARNING";
        public const string ERROR = "ERROR";
        public const string INFO = "INFO";
        public const string VERBOSE = "VERBOSE";
    };
}
