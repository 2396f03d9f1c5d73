/*
 * Defines a listing-style enum and a struct that holds one FTP LIST entry as strings plus a
 * directory flag. It also defines a lock contract whose AcquireLock returns an IDisposable, suited
 * to a using block.
 */
using System;
using System.Linq;

namespace Devices.Shared
{
    public enum FileListStyle
    {
        UnixStyle,
        WindowsStyle,
        Unknown
    };

    /// <summary>
    /// Stores FTP file information (returned from an FTP "LIST" command)
    /// </summary>
    public struct FtpFileInfo
    {
        public string Flags;
        public string Owner;
        public string Group;
        public bool IsDirectory;
        public string CreateTime;
        public string Name;
        public string LongName;
        public string Extension;
        public string BasePath;
    }

    public interface IDataLock
    {
        IDisposable AcquireLock();
    }

}
