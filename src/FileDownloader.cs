/*
 * Downloads a list of files one after another on a background thread, writing each under
 * LocalDirectory and recording the MD5 of its bytes. Start captures the caller's synchronization
 * context in an AsyncOperation. Every event, including the per-chunk ProgressChanged, then runs on
 * that context, which is the UI thread when Start is called from one. The worker and the events
 * share the current-file fields, and DownloadFile resets them at the start of each file. Any
 * exception ends the whole batch: the remaining files are skipped, StateChanged reports the
 * downloader idle, and Canceled is raised instead of Completed.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Threading;

namespace PacketKeysGenerator
{
    public class FileDownloader
    {
        /// <summary>
        /// Describes one file to fetch: FilePath is relative to LocalDirectory, and MD5 is set only
        /// after the file has been read to its end.
        /// </summary>
        public class DownFileInfo
        {
            private string m_FilePath;
            private string m_DownloadUrl;
            private string m_MD5;

            public DownFileInfo(string filePath, string downloadUrl)
            {
                this.m_FilePath = filePath;
                this.m_DownloadUrl = downloadUrl;
            }

            public string FilePath {
                get { return m_FilePath; }
            }

            public string DownloadUrl {
                get { return m_DownloadUrl; }
            }

            public string Name {
                get { return Path.GetFileName(m_FilePath); }
            }

            public string MD5 {
                set { m_MD5 = value; }
                get { return m_MD5; }
            }
        }

        private ArrayList m_Files = new ArrayList();        // 要下载的文件（DownFileInfo）
        private string m_LocalDirectory;                    // 下载到的目录
        private bool m_SupportsProgress;                    // 是否按响应长度报告进度
        private bool m_IsBusy;                              // 是否正在下载
        private DownFileInfo m_CurrentFile;                 // 正在下载的文件
        private long m_CurrentFileProgress;                 // 当前文件已下载的字节数
        private long m_CurrentFileSize;                     // 当前文件的字节数
        private AsyncOperation m_AsyncOperation;            // 在启动下载的（界面）线程上引发事件

        public event EventHandler Completed;
        public event EventHandler Canceled;
        public event EventHandler ProgressChanged;
        public event EventHandler StateChanged;

        public ArrayList Files {
            get { return m_Files; }
        }

        public string LocalDirectory {
            set { m_LocalDirectory = value; }
            get { return m_LocalDirectory; }
        }

        public bool SupportsProgress {
            set { m_SupportsProgress = value; }
            get { return m_SupportsProgress; }
        }

        public bool CanStart {
            get { return !m_IsBusy; }
        }

        public DownFileInfo CurrentFile {
            get { return m_CurrentFile; }
        }

        public long CurrentFileProgress {
            get { return m_CurrentFileProgress; }
        }

        public long CurrentFileSize {
            get { return m_CurrentFileSize; }
        }

        /// <summary>
        /// Gives 0 while the size is unknown, which happens when SupportsProgress is off or the
        /// response carried no length (ContentLength -1); for example 4096 of 16384 bytes gives 25.
        /// </summary>
        public double CurrentFilePercentage()
        {
            if (m_CurrentFileSize <= 0) {
                return 0;
            }
            return m_CurrentFileProgress * 100.0 / m_CurrentFileSize;
        }

        /// <summary>
        /// Busy is set and StateChanged raised synchronously on the caller before the worker
        /// starts, so handlers see CanStart false at once. The AsyncOperation has to be created
        /// here, on the caller's thread, because it captures that thread's context for every later
        /// Post. The background thread does not keep the process alive.
        /// </summary>
        public void Start()
        {
            m_IsBusy = true;
            m_AsyncOperation = AsyncOperationManager.CreateOperation(null);
            RaiseEvent(StateChanged);

            Thread thread = new Thread(new ThreadStart(DownloadFunction));
            thread.IsBackground = true;
            thread.Start();
        }

        private void DownloadFunction()
        {
            bool bSucceeded = true;
            try {
                foreach (DownFileInfo file in m_Files) {
                    DownloadFile(file);
                }
            } catch {
                bSucceeded = false;
            }

            // Posted after all of the loop's ProgressChanged posts, so it is handled after them;
            // busy is cleared before StateChanged so that handlers already see CanStart true.
            m_AsyncOperation.Post(delegate {
                m_IsBusy = false;
                RaiseEvent(StateChanged);
                RaiseEvent(bSucceeded ? Completed : Canceled);
            }, null);
        }

        private void DownloadFile(DownFileInfo file)
        {
            // Reset first so that progress readers never combine the previous file's numbers with
            // this one.
            m_CurrentFile = file;
            m_CurrentFileProgress = 0;
            m_CurrentFileSize = 0;

            // CreateDirectory creates every missing folder on the way to the target and does
            // nothing for folders that already exist.
            string filepath = m_LocalDirectory + "\\" + file.FilePath;
            Directory.CreateDirectory(Path.GetDirectoryName(filepath));

            // An error status or a failed connection makes GetResponse throw WebException, and
            // DownloadFunction turns that into Canceled; 5000 is the request timeout in
            // milliseconds. FileMode.Create truncates an existing file.
            using (HttpWebResponse response = HttpHelper.CreateGetHttpResponse(file.DownloadUrl, 5000, null, null))
            using (Stream input = response.GetResponseStream())
            using (FileStream output = new FileStream(filepath, FileMode.Create, FileAccess.Write))
            using (MD5 md5 = MD5.Create()) {
                if (m_SupportsProgress) {
                    m_CurrentFileSize = response.ContentLength;
                }

                byte[] buffer = new byte[8192];
                int count;
                // Each chunk is written and hashed with the same count, so the hash covers exactly
                // the bytes on disk; one ProgressChanged is posted per chunk of up to 8192 bytes.
                while ((count = input.Read(buffer, 0, buffer.Length)) > 0) {
                    output.Write(buffer, 0, count);
                    md5.TransformBlock(buffer, 0, count, null, 0);
                    m_CurrentFileProgress += count;
                    m_AsyncOperation.Post(delegate { RaiseEvent(ProgressChanged); }, null);
                }
                // The zero-length final block completes the hash, and md5.Hash is only valid after
                // it. Its 16 bytes become 32 lowercase hex digits, e.g. "0A-1B-…" turns into
                // "0a1b…".
                md5.TransformFinalBlock(buffer, 0, 0);
                file.MD5 = BitConverter.ToString(md5.Hash).Replace("-", "").ToLower();
            }
        }

        /// <summary>
        /// The event's delegate arrives as a parameter, so the null check and the call use the same
        /// delegate even if a handler is removed in between.
        /// </summary>
        private void RaiseEvent(EventHandler handler)
        {
            if (handler != null) {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
