/*
 * Fetches an update description XML from the address in the UpdateXML app setting and parses it
 * into a version, a date, a description and a list of UpdateFile entries. It then reports whether
 * the listed version is newer than the running one. CheckUpdate runs this on a new thread after an
 * optional delay, and CheckUpdateCompleted is raised on that thread, so handlers that touch forms
 * must marshal to the UI thread. Each file entry carries the relative path, expected size and MD5
 * that UpdateForm later checks.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Threading;
using System.Net;
using System.IO;
using System.Xml;

namespace PacketKeysGenerator
{
    /// <summary>
    /// One file entry from the update XML; FilePath is relative and has passed IsPathInside before
    /// the entry is added to the list.
    /// </summary>
    public class UpdateFile
    {
        private string m_FilePath;
        private string m_Version;
        private long m_Size;
        private string m_DownloadUrl;
        private string m_MD5;

        public string FilePath {
            set { m_FilePath = value; }
            get { return m_FilePath; }
        }

        public string Version {
            set { m_Version = value; }
            get { return m_Version; }
        }

        public long Size {
            set { m_Size = value; }
            get { return m_Size; }
        }

        public string DownloadUrl {
            set { m_DownloadUrl = value; }
            get { return m_DownloadUrl; }
        }

        public string MD5 {
            set { m_MD5 = value; }
            get { return m_MD5; }
        }
    }

    public class UpdateHelper
    {
        private string m_NowVersion;        // 当前程序的版本
        /// <summary>
        /// Read once when the type is first used; it is null if the setting is absent.
        /// </summary>
        private static string m_UpdateXML = ConfigurationManager.AppSettings["UpdateXML"];     // 指定更新服务器上描述文件xml的地址

        private int m_SleepBeforeCheckUpdate;       // 检查更新等待时间
        private Thread m_CheckUpdateThread;         // 检查更新线程
        private string m_UpdateXMLContent;          // 更新文件xml内容
        private string m_LastVersion;               // 最新版本号
        private string m_LastDate;                  // 最新版本更新日期
        private string m_LastVersionDescription;    // 最新版本更新内容
        /// <summary>
        /// Cleared and refilled on each check; if parsing throws partway, the entries added before
        /// the failure stay in it.
        /// </summary>
        private ArrayList m_FileList = new ArrayList();         // 最新版本文件
        public delegate void CheckUpdateCompletedEventHandler(Object sender, bool bHasNewVersion);
        public event CheckUpdateCompletedEventHandler CheckUpdateCompleted;

        public string UpdateXMLContent
        {
            get { return m_UpdateXMLContent; }
        }

        public string LastVersion
        {
            get { return m_LastVersion; }
        }

        public string LastDate
        {
            get { return m_LastDate; }
        }

        public string LastVersionDescription
        {
            get { return m_LastVersionDescription; }
        }

        public ArrayList FileList {
            get { return m_FileList; }
        }

        public UpdateHelper(string szNowVersion, int SleepBeforeCheckUpdate)
        {
            this.m_NowVersion = szNowVersion;
            this.m_SleepBeforeCheckUpdate = SleepBeforeCheckUpdate;
            if (string.IsNullOrWhiteSpace(this.m_NowVersion))
            {
                this.m_NowVersion = "999.999.999.999";      // 如果没有指定版本，那么就设置一个很高的版本号
            }
        }

        /// <summary>
        /// Every exception from the request, the parsing or the Version construction is caught,
        /// leaving bNewVersion false; for example, a missing LastVersion node leaves m_LastVersion
        /// null and new Version(null) throws. The event is raised after each run, whether it
        /// succeeded or failed.
        /// </summary>
        private void CheckUpdateFunction()
        {
            bool bNewVersion = false;
            Thread.Sleep(m_SleepBeforeCheckUpdate);

            try
            {
                HttpWebResponse result = HttpHelper.CreateGetHttpResponse(m_UpdateXML, 5000, null, null);
                m_UpdateXMLContent = HttpHelper.GetResponseString(result);

                this.m_FileList.Clear();
                this.ParseUpdateXML();

                Version nowVersion = new Version(m_NowVersion);
                Version lastVersion = new Version(m_LastVersion);
                if (nowVersion < lastVersion)
                {
                    bNewVersion = true;
                }
            }
            catch
            {

            }

            if (CheckUpdateCompleted != null)
                CheckUpdateCompleted(this, bNewVersion);        // 引发完成事件
        }


        /// <summary>
        /// Returns at once; the result arrives only through CheckUpdateCompleted.
        /// </summary>
        public void CheckUpdate()
        {
            m_CheckUpdateThread = new Thread(new ThreadStart(CheckUpdateFunction));
            m_CheckUpdateThread.Start();
        }

        /// <summary>
        /// Stops at the first missing header node and keeps whatever fields were set before it;
        /// inside a File entry, a missing child node or a non-numeric Size throws, which
        /// CheckUpdateFunction catches.
        /// </summary>
        private void ParseUpdateXML()
        {
            if (String.IsNullOrEmpty(m_UpdateXMLContent)) {
                return;
            }

            XmlDocument doc = new XmlDocument();
            // With no resolver, DTDs or other external resources that the XML references are not
            // fetched while loading.
            doc.XmlResolver = null;
            doc.LoadXml(m_UpdateXMLContent);
            XmlNode node = doc.SelectSingleNode("UpdateConfig/LastVersion");
            if (node == null) {
                return;
            }
            this.m_LastVersion = node.InnerText;

            node = doc.SelectSingleNode("UpdateConfig/LastDate");
            if (node == null) {
                return;
            }
            this.m_LastDate = node.InnerText;

            node = doc.SelectSingleNode("UpdateConfig/LastVersionDescription");
            if (node == null) {
                return;
            }
            this.m_LastVersionDescription = node.InnerText;

            XmlNodeList files = doc.SelectNodes("UpdateConfig/FilesInfo/File");
            if (files == null) {
                return;
            }

            foreach (XmlNode fileNode in files) {
                UpdateFile file = new UpdateFile();
                
                node = fileNode.SelectSingleNode("FilePath");
                file.FilePath = node.InnerText;
                string startupPath = System.Windows.Forms.Application.StartupPath;
                // The path must resolve inside both the startup folder and its Update subfolder,
                // because UpdateForm downloads into the latter and copies into the former; one
                // failing entry aborts the whole parse.
                if (!IsPathInside(startupPath, file.FilePath) || !IsPathInside(Path.Combine(startupPath, "Update"), file.FilePath)) {
                    throw new InvalidDataException("FilePath: " + file.FilePath);
                }

                node = fileNode.SelectSingleNode("Version");
                file.Version = node.InnerText;

                node = fileNode.SelectSingleNode("Size");
                file.Size = Convert.ToInt64(node.InnerText);

                node = fileNode.SelectSingleNode("DownloadUrl");
                file.DownloadUrl = node.InnerText;

                node = fileNode.SelectSingleNode("MD5");
                file.MD5 = node.InnerText;

                this.m_FileList.Add(file);
            }
        }

        /// <summary>
        /// Rejects empty or rooted paths, then resolves the base plus the relative path and
        /// requires the result to begin with the base and a separator. With base C:\App, bin\a.dll
        /// resolves to C:\App\bin\a.dll and passes, while ..\a.dll resolves to C:\a.dll and fails.
        /// The appended separator keeps C:\AppX from matching C:\App, and the comparison ignores
        /// case.
        /// </summary>
        private static bool IsPathInside(string baseDir, string relativePath)
        {
            if (string.IsNullOrEmpty(relativePath) || Path.IsPathRooted(relativePath)) {
                return false;
            }
            string root = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(Path.Combine(root, relativePath));
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

    }
}
