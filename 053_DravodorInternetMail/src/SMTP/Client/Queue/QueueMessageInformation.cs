/*
 * Represents one queued message as a folder named by a new GUID under the queue root, holding
 * message.eml and settings.xml. The constructor creates the folder and copies the message into it.
 * CommitChanges writes the public properties to settings.xml with XmlSerializer, Load reads them
 * back, and CleanUp deletes the folder. The Stream property opens message.eml on demand and is
 * closed by CommitChanges and CleanUp.
 */
using System;
using System.Collections.Generic;

using System.IO;
using Dravodor.TemplateLibrary;
using System.Xml.Serialization;

namespace Dravodor.InternetMail.SMTP.Client.Queue
{
    /// <summary>
    /// Информация об одном исходящем сообщении, которое хранится в папке очереди, а так же предоставляет методы для работы с папкой сообщения
    /// </summary>
    public class QueueMessageInformation 
    {
        #region Class Members

        private readonly string _RootFolderPath;

        private Stream _Stream;


        private const string _EMLFileName = "message.eml";
        private const string _SettingsFileName = "settings.xml";
        #endregion

        #region Class Constructors

        /// <summary>
        /// Needed by XmlSerializer in Load. Such an instance has no root path; its file paths come
        /// from the deserialized folder path.
        /// </summary>
        public QueueMessageInformation() { }

        public QueueMessageInformation(string from, string[] to, Stream stream, string rootFolderPath)
        {
            this.From = from;
            this.To = to;
            this._RootFolderPath = rootFolderPath;

            this._CreateQueueMessageInformationFolder();
            this._SaveStraemToFile(stream);
        }

        #endregion

        #region Properties

        public string From { get; set; }

        public string[] To { get; set; }

        /// <summary>
        /// Opens message.eml read-only on first use and keeps it open; FileShare.Delete lets the
        /// file be deleted while it is open. As a get-only property, it is not written to the
        /// settings file.
        /// </summary>
        public Stream Stream 
        {
            get
            {
                if (_Stream == null)
                {
                    _Stream = File.Open(this.QueueMessagePath, FileMode.Open, FileAccess.Read, FileShare.Delete);
                }
                return this._Stream; 
            } 
        }

        /// <summary>
        /// Serialized with the settings, so a loaded instance knows where its files are.
        /// </summary>
        public string QueueMessageInformationFolderPath{ get; set; }

        public string QueueMessagePath { get { return Path.Combine(this.QueueMessageInformationFolderPath, _EMLFileName); } }

        public string QueueMessageSettingsPath { get { return Path.Combine(this.QueueMessageInformationFolderPath, _SettingsFileName); } }

        /// <summary>
        /// Counts deferred passes since the recipient list last changed; QueueManager compares it
        /// with MaxRetryCount.
        /// </summary>
        public int RetryCount { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Closes the stream before settings.xml is overwritten, which File.Create truncates.
        /// </summary>
        public void CommitChanges()
        {
            this._CloseStream();
            this._Commit();
        }

        private void _CloseStream()
        {
            if (_Stream == null)
            {
                return;
            }

            _Stream.Close();
            _Stream.Dispose();
            _Stream = null;
        }

        /// <summary>
        /// Deserializes a settings file and throws FileNotFoundException when the message file
        /// beside it is missing. QueueManager moves such a folder to Bad.
        /// </summary>
        public static QueueMessageInformation Load(string filePath)
        {
            QueueMessageInformation qmInfo;

            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(QueueMessageInformation));

            using (FileStream reader = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            {
                qmInfo = (QueueMessageInformation)serializer.Deserialize(reader);
            }
            
            if (!File.Exists(qmInfo.QueueMessagePath))
            {
                throw new FileNotFoundException(qmInfo.QueueMessagePath);
            }

            return qmInfo;
        }

        private void _Commit()
        {
            var serializer = new XmlSerializer(this.GetType());
            using (FileStream writer = File.Create(this.QueueMessageSettingsPath))
            {
                serializer.Serialize(writer, this);
            }
        }

        /// <summary>
        /// Rewinds the source first, so it must be seekable, then copies it whole into message.eml.
        /// </summary>
        private void _SaveStraemToFile(Stream stream)
        {
            if (stream.Position != 0)
            {
                stream.Position = 0;
            }
            using (FileStream dataFileStream = File.Create(this.QueueMessagePath))
            {
                StreamCopy.Copy(stream, dataFileStream);
                dataFileStream.Flush();
                dataFileStream.Close();
            }
        }

        private void _CreateQueueMessageInformationFolder()
        {
            this.QueueMessageInformationFolderPath = Path.Combine(this._RootFolderPath, Guid.NewGuid().ToString()); 
            Directory.CreateDirectory(this.QueueMessageInformationFolderPath); 
        }

        /// <summary>
        /// Each deletion ignores errors, so a locked or missing file does not prevent the attempt
        /// to remove the folder.
        /// </summary>
        public void CleanUp()
        {
            this._CloseStream();

            var paths = new System.Collections.Generic.List<string>();
            paths.AddRange(new[] { QueueMessagePath, QueueMessageSettingsPath });
            foreach (var path in paths)
            {
                try
                {
                    File.Delete(path);
                }
                catch { }
            }
            try
            {
                Directory.Delete(this.QueueMessageInformationFolderPath, true);
            }
            catch { }
        }

        #endregion
    }
}
