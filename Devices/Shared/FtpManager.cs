/*
 * Runs FTP operations through FtpWebRequest: listing a directory into FtpFileInfo records,
 * checking existence, deleting, downloading, uploading, copying between FTP folders through a
 * local temp folder, reading file size, and copying local files. Every request is built by
 * CreateWebRequest. For URLs that contain the panel IP, it attaches the stored credentials and
 * rewrites the path so it resolves from the server root, not the login directory. A listing passes
 * through GetList, which guesses Unix or Windows format from the lines and calls the matching
 * record parser. The listing, existence and size methods log errors and return null, false or 0;
 * the delete and copy methods log and rethrow.
 */
using System;
using System.Net;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Collections.Generic;

using LogNut;
using CplClient;

namespace Devices.Shared
{
    public class FtpManager
    {

        /// <summary>
        /// Credentials for panel requests. It stays null with the parameterless constructor or if
        /// creating the credential throws, and only the panel branch of CreateWebRequest reads it.
        /// </summary>
        System.Net.NetworkCredential networkCredential;
        public FtpManager()
        {
            this.networkCredential = null;
        }
        public FtpManager(string userName, string password)
        {
            try
            {
                this.networkCredential = new System.Net.NetworkCredential(userName, password);
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }

        /// <summary>
        /// Lay danh sach thu muc va file
        /// </summary>
        public FtpFileInfo[] FtpGetListDirectoryDetails(string ftpPath)
        {
            // Declared outside the try so the finally block can close whichever handle was opened.
            // Close failures are swallowed so they cannot replace the result or the logged error.
            FtpWebResponse response = null;
            StreamReader reader = null;

            try
            {
                // If CreateWebRequest fails it returns null, so the GetResponse call below throws;
                // the catch then logs it and returns null.
                FtpWebRequest request = CreateWebRequest(WebRequestMethods.Ftp.ListDirectoryDetails, ftpPath);

                response = request.GetResponse() as FtpWebResponse;

                // The whole listing is read as ASCII text and handed to GetList along with
                // ftpPath, which becomes the prefix of each entry's BasePath.
                reader = new StreamReader(response.GetResponseStream(), System.Text.Encoding.ASCII);

                string datastring = reader.ReadToEnd();

                Trace.WriteLine("FtpGetListDirectoryDetails complete, states " + response.StatusDescription, "INFO");

                FtpFileInfo[] list = GetList(datastring, ftpPath);
                datastring = null;
                return list;
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
                return null;
            }
            finally
            {
                try
                {
                    if (response != null)
                    {
                        response.Close();
                    }
                }
                catch
                {
                }
                try
                {
                    if (reader != null)
                    {
                        reader.Close();
                    }
                }
                catch
                {
                }  
            }
        }

        /// <summary>
        /// Check file or fil ton tai
        /// </summary>
        public bool FtpFileOrFolderExists(string fileFolderName)
        {
            int pathIndex = fileFolderName.LastIndexOf('/');
            string pathBase = fileFolderName.Remove(pathIndex);

            FtpFileInfo[] list = FtpGetListDirectoryDetails(pathBase);
            pathBase = null;
            if (list != null)
            {
                foreach (FtpFileInfo item in list)
                {
                    // The comparison ignores case and uses BasePath, which is the listed path +
                    // '/' + name, so the argument must use the same prefix form. A failed listing
                    // (null) gives false.
                    if (item.BasePath.ToUpper() == fileFolderName.ToUpper())
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Xoa file tren FTP
        /// </summary>
        public void FtpDeleteFile(string fileName)
        {
            FtpWebResponse response = null;
            try
            {
                // Unlike the listing methods, errors here are logged and then rethrown to the
                // caller.
                FtpWebRequest request = CreateWebRequest(WebRequestMethods.Ftp.DeleteFile, fileName);
             
                response = request.GetResponse() as FtpWebResponse;

                Trace.WriteLine("FtpDeleteFile complete, states " + response.StatusDescription, "INFO");
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
                throw ex;
            }
            finally
            {
                try
                {
                    if (response != null)
                    {
                        response.Close();
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// copy file từ FTP 2 HD
        /// </summary>
        public void FtpCopyFileToHD(string fileName, string destPath)
        {
            FileStream fileStream = null;
            Stream responseStream = null;
            FtpWebResponse response = null;
            try
            {
                string[] temp = fileName.Split('/');

                destPath = destPath + '\\' + temp[temp.Length - 1];

                FtpWebRequest request = CreateWebRequest(WebRequestMethods.Ftp.DownloadFile, fileName);

                // Binary mode transfers the bytes unchanged, and no proxy is used for the
                // download.
                request.Proxy = null;
                request.UseBinary = true;

                response = request.GetResponse() as FtpWebResponse;

                responseStream = response.GetResponseStream();

                // FileMode.Create overwrites an existing local file with the same name.
                fileStream = new FileStream(destPath, FileMode.Create);

                // Copies in 2048-byte chunks until Read returns 0 at the end of the stream.
                int buffersize = 2048;
                byte[] buffer = new byte[buffersize];

                int numRead = responseStream.Read(buffer, 0, buffersize);

                while (numRead > 0)
                {
                    fileStream.Write(buffer, 0, numRead);
                    numRead = responseStream.Read(buffer, 0, buffersize);
                }

                Trace.WriteLine("FtpCopyFileToHD complete, states " + response.StatusDescription, "INFO");
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
                throw ex;
            }
            finally
            {
                try
                {
                    if (fileStream != null)
                    {
                        fileStream.Close();
                    }
                }
                catch
                {
                    GC.SuppressFinalize(fileStream);
                }
                try
                {
                    if (responseStream != null)
                    {
                        responseStream.Close();
                    }
                }
                catch
                {
                }
                try
                {
                    if (response != null)
                    {
                        response.Close();
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// copy file từ hd -> ftpServer
        /// </summary>
        public void HDCopyFileToFTP(string fileName, string destPath)
        {
            FileStream fileStream = null;
            Stream requestStream = null;
            FtpWebResponse response = null;
            try
            {
                FileInfo fileInfo = new FileInfo(fileName);

                destPath = destPath + '/' + fileInfo.Name;

                FtpWebRequest request = CreateWebRequest(WebRequestMethods.Ftp.UploadFile, destPath);

                request.UseBinary = true;
                // ContentLength is taken from the file size before the request stream is opened.
                request.ContentLength = fileInfo.Length;

                int buffersize = 2048;
                byte[] buffer = new byte[buffersize];

                fileStream = fileInfo.OpenRead();

                requestStream = request.GetRequestStream();

                int numRead = fileStream.Read(buffer, 0, buffersize);

                while (numRead > 0)
                {
                    requestStream.Write(buffer, 0, numRead);
                    numRead = fileStream.Read(buffer, 0, buffersize);
                }
                // The request stream is closed before GetResponse, so the upload is complete
                // before the server status is read.
                requestStream.Close();

                response = request.GetResponse() as FtpWebResponse;

                Trace.WriteLine("HDCopyFileToFTP complete, states " + response.StatusDescription, "INFO");
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
                throw ex;
            }
            finally
            {
                try
                {
                    if (fileStream != null)
                    {
                        fileStream.Close();
                    }
                }
                catch
                {
                }
                try
                {
                    if (requestStream != null)
                    {
                        requestStream.Close();
                    }
                }
                catch
                {
                }
                try
                {
                    if (response != null)
                    {
                        response.Close();
                    }
                }
                catch
                {
                }
            }
        }
        
        /// <summary>
        /// Chuyen dau '/' thanh '\\' de gan dia chi path cho HD
        /// </summary>
        public static string ChangeSlash(string path)
        {
            // Splits on '/' if the path has one, otherwise on '\\', drops empty segments and joins
            // the rest with the other separator. So "/a/b/" gives "a\\b" and "a\\b" gives "a/b".
            // Leading and trailing separators are lost, and a path with neither separator returns
            // "".
            string returnPath = "";
            if (path.Contains("/"))
            {
                string[] temp = path.Split('/');

                if (temp != null)
                {
                    foreach (string item in temp)
                    {
                        if (item != "")
                        {
                            if (returnPath == "")
                            {
                                returnPath = item;
                            }
                            else
                            {
                                returnPath = returnPath + "\\" + item;
                            }
                        }
                    }
                }
            }
            else if (path.Contains("\\"))
            {
                string[] temp = path.Split('\\');

                if (temp != null)
                {
                    foreach (string item in temp)
                    {
                        if (item != "")
                        {
                            if (returnPath == "")
                            {
                                returnPath = item;
                            }
                            else
                            {
                                returnPath = returnPath + "/" + item;
                            }
                        }
                    }
                }
            }
            return returnPath;
        }
        
        /// <summary>
        /// copy file tu FTP thu muc nay sang FTP thu muc khac
        /// </summary>
        public void FTPCopyFileToFTP(string fileName, string destPath)
        {
            // This fixed local folder is deleted and recreated on each call, so it holds only this
            // transfer's file.
            string tempPath = "C:\\MMSTemp2";
            if (Directory.Exists(tempPath))
            {
                Support.DeleteDirectory(tempPath);
            }
            Directory.CreateDirectory(tempPath);
            
            // Downloads into the temp folder, rebuilds the local path from the last '/' segment as
            // FtpCopyFileToHD did, then uploads it under the same name into destPath. The temp
            // file is left in place afterward.
            FtpCopyFileToHD(fileName, tempPath);
            
            string[] getFileNameArray = fileName.Split('/');
            fileName = tempPath + "\\" + getFileNameArray[getFileNameArray.Length - 1];
            HDCopyFileToFTP(fileName, destPath);
            tempPath = null;
            getFileNameArray = null;
        }

        /// <summary>
        /// Convert datastring 2 danh sach file
        /// </summary>
        private static FtpFileInfo[] GetList(string datastring, string ftpPath)
        {
            List<FtpFileInfo> myListArray = null;
            try
            {
                myListArray = new List<FtpFileInfo>();

                string[] dataRecords = datastring.Split('\n');

              
                // The format is guessed once for the whole listing, so every line is parsed as
                // Unix or every line as Windows. Unknown skips all lines and yields an empty
                // array.
                FileListStyle _directoryListStyle = GuessFileListStyle(dataRecords);

                if (dataRecords != null)
                {
                    foreach (string s in dataRecords)
                    {
                        if (_directoryListStyle != FileListStyle.Unknown && s != "")
                        {
                            FtpFileInfo f = new FtpFileInfo();
                            // Name starts as "..", so a line the switch skips (the Unix "total"
                            // line) is filtered out by the check below, just like real "." and
                            // ".." entries.
                            f.Name = "..";

                            switch (_directoryListStyle)
                            {
                                case FileListStyle.UnixStyle:
                                    if (s.Trim().StartsWith("total", StringComparison.Ordinal))
                                    {
                                        break;
                                    }
                                    f = ParseFileStructFromUnixStyleRecord(s);
                                    break;
                                case FileListStyle.WindowsStyle:
                                    f = ParseFileStructFromWindowsStyleRecord(s);
                                    break;
                            }
                            if (!(f.Name == "." || f.Name == ".."))
                            {
                                
                                if (f.Name.Contains("."))
                                {
                                    string[] tempArray = f.Name.Split('.');
                                    // The extension is the text after the last dot, including the
                                    // dot: "a.tar.gz" gives ".gz".
                                    f.Extension = "." + tempArray[tempArray.Length - 1];
                                }
                                else
                                {
                                    f.Extension = "";
                                }
                                f.LongName = f.Name;
                                // BasePath joins the requested path and the name with '/';
                                // FtpFileOrFolderExists compares against this value.
                                f.BasePath = ftpPath + '/' + f.Name;

                                myListArray.Add(f);
                            }
                        }
                    }
                }
                FtpFileInfo[] list = myListArray.ToArray();
                myListArray = null;
                return list;
            }
            catch (Exception ex)
            {
                // A parse error on any line, such as a record too short for a Substring call,
                // discards the whole list and returns null.
                LogManager.LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// Convert data to형식 window
        /// </summary>
        private static FtpFileInfo ParseFileStructFromWindowsStyleRecord(string Record)
        {
            // Expects fixed widths: 8 date characters, then 7 time characters after trimming, then
            // "<DIR>" or a size followed by a space. For "01-17-08  01:26PM  1024 a.txt" this
            // gives CreateTime "01-17-08 01:26PM" and Name "a.txt". Only the first space after the
            // size is cut, so names containing spaces are kept whole.
            FtpFileInfo f = new FtpFileInfo();
            string processstr = Record.Trim();

            string dateStr = processstr.Substring(0, 8);
            processstr = processstr.Substring(8, processstr.Length - 8).Trim();
            string timeStr = processstr.Substring(0, 7);
            processstr = processstr.Substring(7, processstr.Length - 7).Trim();


            f.CreateTime = dateStr + " " + timeStr;
            if (processstr.Substring(0, 5) == "<DIR>")
            {
                f.IsDirectory = true;
                processstr = processstr.Substring(5, processstr.Length - 5).Trim();
            }
            else
            {
                int pos = processstr.IndexOf(' ');
                processstr = processstr.Substring(pos + 1);

                f.IsDirectory = false;
            }
            
            f.Name = processstr;

            return f;
        }

        /// <summary>
        /// Xac nhan kieu hien thi file
        /// </summary>
        private static FileListStyle GuessFileListStyle(string[] recordList)
        {
            if (recordList != null)
            {
                // Each pattern is tested on a prefix exactly as long as the pattern, so the match
                // is in effect anchored at the line start. The first line matching either pattern
                // decides the style, and lines that match neither, such as "total 12", are passed
                // over.
                foreach (string s in recordList)
                {

                    //10 dash for full Permission representation
                    if (s.Length > 10
                     && System.Text.RegularExpressions.Regex.IsMatch(s.Substring(0, 10), "(-|d)(-|r)(-|w)(-|x)(-|r)(-|w)(-|x)(-|r)(-|w)(-|x)"))
                    {
                        return FileListStyle.UnixStyle;
                    }

                    //01-17-08  01:26PM
                    if (s.Length > 8
                    && System.Text.RegularExpressions.Regex.IsMatch(s.Substring(0, 8), "[0-9][0-9]-[0-9][0-9]-[0-9][0-9]"))
                    {
                        return FileListStyle.WindowsStyle;
                    }
                }
            }
            return FileListStyle.Unknown;
        }

        /// <summary>
        /// Support for GetList function.
        /// </summary>
        private static FtpFileInfo ParseFileStructFromUnixStyleRecord(string Record)
        {
            // Substring(11) drops the 10 permission characters and the space after them. Parsing
            // then continues on the trimmed rest.
            FtpFileInfo f = new FtpFileInfo();
            // Expected input may look like:
            // "-rw-r--r--   1 2003     3000            5591 Jun 27  2007 audit_access_log";
            string processstr = Record.Trim();
            f.Flags = processstr.Substring(0, 9);
            f.IsDirectory = (f.Flags[0] == 'd');
            processstr = (processstr.Substring(11)).Trim();
            // Fields are cut off left to right: link count (discarded), owner, group, size
            // (discarded), then the date. Whatever remains, spaces included, becomes the name.
            _ = CutSubstringFromStringWithTrim(ref processstr, ' ', 0);
            f.Owner = CutSubstringFromStringWithTrim(ref processstr, ' ', 0);
            f.Group = CutSubstringFromStringWithTrim(ref processstr, ' ', 0);
            _ = CutSubstringFromStringWithTrim(ref processstr, ' ', 0);
            // The search starts at index 8 so the spaces inside the 12-character date are skipped.
            // In the example, "Jun 27  2007" is cut at index 12, leaving the name
            // "audit_access_log"; "Jun 27 14:05" also ends at index 12.
            f.CreateTime = CutSubstringFromStringWithTrim(ref processstr, ' ', 8);
            f.Name = processstr;

            return f;
        }

        /// <summary>
        /// Support for UnixStyle GetList
        /// </summary>
        private static string CutSubstringFromStringWithTrim(ref string s, char c, int startIndex)
        {
            // Returns the text before the first c at or after startIndex and leaves the trimmed
            // remainder in s. If c is not found, IndexOf gives -1 and Substring throws; GetList
            // catches this.
            int pos1 = s.IndexOf(c, startIndex);
            string retString = s.Substring(0, pos1);
            s = (s.Substring(pos1)).Trim();
            return retString;
        }

        /// <summary>
        /// Hàm tạo lệnh ftp
        /// </summary>
        private FtpWebRequest CreateWebRequest(string method, string url)
        {
            FtpWebResponse pwdResponse = null;
            try
            {
                FtpWebRequest request;

                // URLs that do not contain the panel IP get a plain request with no credentials
                // and the default proxy.
                if (!url.Contains(Panel.Instance.PanelIP))
                {
                    request = (FtpWebRequest)WebRequest.Create(url);

                    request.Method = method;
                    return request;
                }
                else
                {
                    url = url.Replace("ftp://", "");
                    string[] getRootServerArray = url.Split('/');
                    string getRootServer = getRootServerArray[0];
                    string path = "";
                    int segmentIndex = 0;
                    if (getRootServerArray != null)
                    {
                        foreach (string item in getRootServerArray)
                        {
                            if (segmentIndex != 0)
                            {
                                if (segmentIndex < getRootServerArray.Length - 1)
                                {
                                    path = path + item + "/";
                                }
                                else if (segmentIndex == getRootServerArray.Length - 1)
                                {
                                    path = path + item;
                                }
                            }
                            segmentIndex = segmentIndex + 1;
                        }
                    }

                    if (path != "")
                    {
                        path = "/" + path;
                    }

                    // A PWD request gets the login directory, which the reply carries between
                    // double quotes. That text is taken from the second element of the split on
                    // '"'.
                    FtpWebRequest pwdRequest = WebRequest.Create("ftp://" + getRootServer) as FtpWebRequest;
                    pwdRequest.Credentials = networkCredential;
                    pwdRequest.Method = WebRequestMethods.Ftp.PrintWorkingDirectory;
                    pwdRequest.Proxy = null;

                    pwdResponse = pwdRequest.GetResponse() as FtpWebResponse;
                    string[] getItemString = pwdResponse.StatusDescription.Split('"');
                    string getStrings = "";
                    if (getItemString.Length > 1)
                    {
                        getStrings = getItemString[1];
                    }
                    string topath = "";
                    if (getStrings != "")
                    {
                        getStrings = getStrings.Remove(0, 1);

                        string[] path1s = getStrings.Split('/');

                        if (path1s != null)
                        {
                            foreach (string item in path1s)
                            {
                                topath = topath + "/%2E%2E";
                            }
                        }
                    }
                    request = WebRequest.Create("ftp://" + getRootServer + topath + path) as FtpWebRequest;

                    request.Credentials = networkCredential;
                    request.Method = method;
                    request.Proxy = null;
                    getRootServerArray = null;
                    getRootServer = null;
                    path = null;
                    topath = null;
                    getItemString = null;
                    getStrings = null;
                    return request;
                }
            }
            catch (Exception ex)
            {
                // On any failure the error is logged and null is returned. The callers' own catch
                // blocks then handle the exception that follows when the null request is used.
                LogManager.LogException(ex);
                return null;
            }
            finally
            {
                try
                {
                    if (pwdResponse != null)
                    {
                        pwdResponse.Close();
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// lay dung luong cua file so voi FTP
        /// </summary>
        public int FTPGetFileSize(string path)
        {
            // Returns ContentLength cast to int. Errors are logged and reported as 0, so 0 can
            // mean either an empty file or a failure.
            FtpWebResponse responses = null;
            try
            {
                FtpWebRequest request = CreateWebRequest(WebRequestMethods.Ftp.GetFileSize, path);
                request.Proxy = null;

                responses = request.GetResponse() as FtpWebResponse;
                int size = (int)request.GetResponse().ContentLength;
                return size;
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
                return 0;
            }
            finally
            {
                try
                {
                    if (responses != null)
                    {
                        responses.Close();
                    }
                }
                catch
                {
                }
            }
        }
        
        /// <summary>
        /// copy file từ hd -> hd
        /// </summary>
        public void HDCopyFileToHD(string fileName, string destPath)
        {
            try
            {
                // Copies into destPath under the source's file name, overwriting any existing
                // file. Errors are logged and rethrown.
                FileInfo fileInfo = new FileInfo(fileName);

                destPath = destPath + "\\" + fileInfo.Name;

                fileInfo.CopyTo(destPath, true);
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
                throw ex;
            }
        }
    }
}
