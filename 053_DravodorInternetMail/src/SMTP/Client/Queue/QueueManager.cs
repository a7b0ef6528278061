/*
 * Runs a folder-based outgoing mail queue. Append stores each message in its own folder. A timer
 * scans for queued settings files, starts an asynchronous send for each through IQueueManagerSite,
 * and stays stopped until the pass's sends finish. Results are sorted per recipient into
 * delivered, bounced and deferred, and deferred recipients are retried on later passes up to
 * MaxRetryCount. Folders that fail to load or send are moved under a Bad subfolder. SendCount,
 * guarded by a lock on the instance, counts outstanding sends, and whatever brings it to zero
 * restarts the timer.
 */
using System;
using System.IO;

using System.Linq;
using System.Timers;

namespace Dravodor.InternetMail.SMTP.Client.Queue
{
    public class QueueManager
    {
        #region Class Members

        private readonly IQueueManagerSite _QueueManagerSite;
        /// <summary>
        /// Triggers each pass; its interval is ResendTimeout.
        /// </summary>
        private readonly Timer _Timer = new Timer();

        /// <summary>
        /// Sends started in the current pass and not yet finished; read and written only under
        /// lock(this).
        /// </summary>
        private int SendCount;

        #endregion

        #region Class Constructors

        /// <summary>
        /// resendTimeOut is in seconds: 300 gives a 300 000 ms interval, and System.Timers.Timer
        /// requires a positive value. The queue folder is created if missing, and the timer starts
        /// at once.
        /// </summary>
        public QueueManager(IQueueManagerSite queueManagerSite, string folderQueuePath, int maxRetryCount, int resendTimeOut)
        {
            _QueueManagerSite = queueManagerSite;

            this.MaxRetryCount = maxRetryCount;
            this.ResendTimeout = TimeSpan.FromSeconds(resendTimeOut);

            this.QueueRootFolderPath = folderQueuePath;
            if (!Directory.Exists(this.QueueRootFolderPath))
            {
                Directory.CreateDirectory(this.QueueRootFolderPath);
            }

            _Timer.Elapsed += new ElapsedEventHandler(_Timer_Elapsed);
            this.Start();
        }

        #endregion

        #region Class Properties

        public string QueueRootFolderPath { get; set; }

        public int MaxRetryCount { get; set; }

        public TimeSpan ResendTimeout
        {
            get
            {
                return TimeSpan.FromMilliseconds(_Timer.Interval);
            }
            set
            {
                _Timer.Interval = value.TotalMilliseconds;
            }
        }

        #endregion

        #region Class Methods

        public void Start()
        {
            _Timer.Start();
        }

        public void Stop()
        {
            _Timer.Stop();
        }

        /// <summary>
        /// Writes message.eml first and settings.xml second, so a scan only finds the folder once
        /// its message file exists. The timer is restarted only when no pass is in progress; a
        /// message added during a pass waits for the next one.
        /// </summary>
        public void Append(string from, string[] to, Stream stream)
        {
            QueueMessageInformation info = new QueueMessageInformation(from, to, stream, this.QueueRootFolderPath);
            info.CommitChanges();  
            
            // проверка таймера на случай если он оказался в оключенном состоянии, таймер включается, для запуска отправки
            lock (this)
            {
                if (!_Timer.Enabled && SendCount == 0)
                {
                    this.Start();
                }
            }
        }

        #endregion

        #region Handlers

        private void _Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            this.StartQueueProcessing();
        }

        #endregion

        #region Class Helper Functions

        /// <summary>
        /// Stops the timer first so no new pass is triggered while this pass's sends are
        /// outstanding. Every *.xml file below the root is picked up, subfolders included; Bad
        /// folders drop out because their settings.xml is renamed. With no files, SendCount is 0
        /// and the timer stays stopped until Append starts it.
        /// </summary>
        private void StartQueueProcessing()
        {
            this.Stop();

            var filePathes = Directory.EnumerateFiles(this.QueueRootFolderPath, "*.xml", SearchOption.AllDirectories).ToArray();
            lock (this)
            {
                SendCount = filePathes.Length;
            }

            foreach (var filePath in filePathes)
            {
                QueueMessageInformation qmInfo = null;
                try
                {
                    qmInfo = QueueMessageInformation.Load(filePath);

                    _QueueManagerSite.BeginSendMessage(qmInfo.From, qmInfo.To, qmInfo.Stream,
                            new AsyncCallback(_SendCompleteCallback), qmInfo);
                }
                catch (Exception ex)
                {
                    var directoryFilePath = Path.GetDirectoryName(filePath);
                    // Closes any message stream opened so far and rewrites the settings before the
                    // folder is moved.
                    if (qmInfo != null)
                    {
                        qmInfo.CommitChanges();
                    }

                    try
                    {
                        this._MoveQueueMessageInformatioToBad(directoryFilePath, ex);
                    }
                    catch (Exception)
                    {
                        // The message stays in place and is tried again on a later pass.
                    }

                    lock (this)
                    {
                        // This failure will never get a callback, so the count is taken off here.
                        // If it was the last outstanding send, the timer is restarted.
                        SendCount--;

                        if (SendCount == 0)
                        {
                            this.Start();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moves the whole message folder to Bad under the root and renames settings.xml to
        /// settings.bad so later scans skip it. It then appends the exception text to error.txt in
        /// the moved folder.
        /// </summary>
        private void _MoveQueueMessageInformatioToBad(string queueMessageInformationDirectoryPath, Exception ex)
        {
            var folderInfo = new DirectoryInfo(queueMessageInformationDirectoryPath);
            var folderName = folderInfo.Name;

            var badFolderPath = Path.Combine(this.QueueRootFolderPath, "Bad");
            if (!Directory.Exists(badFolderPath))
            {
                Directory.CreateDirectory(badFolderPath);
            }

            var movedPath = Path.Combine(badFolderPath, folderName);

            Directory.Move(queueMessageInformationDirectoryPath, movedPath);

            var errorPath = Path.Combine(movedPath, "error.txt");
            var badInformationPath = Path.Combine(movedPath, "settings.xml");
            var movedBadInformationPath = Path.Combine(movedPath, "settings.bad");

            Directory.Move(badInformationPath, movedBadInformationPath);
            File.AppendAllText(errorPath, ex.ToString());
        }

        /// <summary>
        /// Success results are dropped, Fail results are bounced, and any other status counts as
        /// deferred. Example: with To as a, b, c, a succeeds, b fails and c is deferred. b is
        /// reported through SendMessageFailed, To becomes just c, and RetryCount resets to 0. While
        /// c keeps being deferred, RetryCount rises by one per pass; once it has reached
        /// MaxRetryCount, c is bounced with code 447 and the folder is removed.
        /// </summary>
        private void _ProcessingOfResults(QueueMessageInformation queueMessageInformation, SendResult[] result)
        {
            var failedRcptResults = new System.Collections.Generic.List<SendResult>();
            var layoverAddresses = new System.Collections.Generic.List<string>();
            foreach (var item in result)
            {
                switch (item.StatusCode)
                {
                    case Mail.StatusEnum.Success:
                        continue;
                    case Mail.StatusEnum.Fail:
                        failedRcptResults.Add(item);
                        continue;
                    default:
                        layoverAddresses.Add(item.To);
                        continue;
                }
            }
            // Nothing deferred means the message is finished, and its folder is deleted in
            // finally.
            var commit = layoverAddresses.Count == 0;
            try
            {
                // When retries are exhausted, every recipient still pending gets a timeout bounce
                // with code 447, and hard failures keep their own results.
                if (queueMessageInformation.RetryCount >= this.MaxRetryCount && layoverAddresses.Count != 0)
                {
                    commit = true;
                    // Rewinds the stored message so the failure report reads it from the start.
                    queueMessageInformation.Stream.Position = 0;
                    this._QueueManagerSite.SendMessageFailed(queueMessageInformation.From,
                        failedRcptResults.Concat(layoverAddresses.Select(address => new SendResult(address, "Your outgoing message timed out.", 447, null))).ToArray(),
                        queueMessageInformation.Stream);

                    return;
                }

                if (failedRcptResults.Count != 0)
                {
                    queueMessageInformation.Stream.Position = 0;
                    this._QueueManagerSite.SendMessageFailed(queueMessageInformation.From, 
                        failedRcptResults.ToArray(), queueMessageInformation.Stream);
                }
            }
            finally
            {
                if (commit)
                {
                    queueMessageInformation.CleanUp();
                }
                else
                {
                    if (layoverAddresses.Count != queueMessageInformation.To.Length)
                    {
                        queueMessageInformation.To = layoverAddresses.ToArray();
                        queueMessageInformation.RetryCount = 0;
                    }
                    else
                    {
                        queueMessageInformation.RetryCount++;
                    }
                    queueMessageInformation.CommitChanges();
                }
            }
        }

        /// <summary>
        /// Runs once per started send. An error while ending or processing it closes the stream,
        /// saves the settings and moves the folder to Bad. The finally block then takes the send
        /// off SendCount and restarts the timer when it was the last one.
        /// </summary>
        private void _SendCompleteCallback(IAsyncResult ar)
        {
            var qmInfo = ar.AsyncState as QueueMessageInformation;

            if (qmInfo == null)
            {
                return;
            }
            try
            {
                var result = _QueueManagerSite.EndSendMessage(ar);

                this._ProcessingOfResults(qmInfo, result);
            }
            catch (Exception ex)
            {
                qmInfo.CommitChanges();

               this._MoveQueueMessageInformatioToBad(qmInfo.QueueMessageInformationFolderPath, ex);
            }
            finally
            {
                lock (this)
                {
                    SendCount--;

                    if (SendCount == 0)
                    {
                        this.Start();
                    }
                }
            }
        }


        #endregion
    }
}
