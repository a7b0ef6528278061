namespace Dravodor.InternetMail.SMTP.Client.Queue
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml.Serialization;

    using Dravodor.TemplateLibrary;

    //a xml serializable class containing all the informations that are needed by the queue to send the next message
    /// <summary>
    /// Contains all the information that the queue and the associated mechanisms require for processing any queued message.
    /// </summary>
    public class QueueMessageInformation
    {
        /// <summary>
        /// Every queued message uses this same file name inside its own folder, so the folder alone
        /// tells messages apart.
        /// </summary>
        private const string _EMLFileName = "message.eml"; //for the time being it must always be eml
        private const string _SettingsFileName = "settings.xml"; //there is no need for user configuring this name
        private readonly string _RootFolderPath;

        //not serialized - internal used only
        private Stream _Stream;

        /// <summary>
        /// Creates a new instance of the <see cref="QueueMessageInformation"/> class.
        /// </summary>
        public QueueMessageInformation()
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="QueueMessageInformation"/> class.
        /// </summary>
        /// <param name="from">The from address of the message.</param>
        /// <param name="to">The to addresses of the message.</param>
        /// <param name="stream">The stream containing the message.</param>
        /// <param name="rootFolderPath">The root folder which is to be used.</param>
        public QueueMessageInformation(string from, string[] to, Stream stream, string rootFolderPath)
        {
            this.From = from;
            this.To = to;
            _RootFolderPath = rootFolderPath;

            // The folder must exist before the stream is copied, because QueueMessagePath is built
            // from QueueMessageInformationFolderPath.
            _CreateQueueMessageInformationFolder();
            _SaveStraemToFile(stream);
        }

        private void _SaveStraemToFile(Stream stream)
        {
            // The caller may have already read the stream, so it is rewound to copy the whole
            // message rather than only the unread tail.
            if (stream.Position != 0)
            {
                stream.Position = 0;
            }

            using (FileStream stram = File.Create(this.QueueMessagePath))
            {
                StreamCopy.Copy(stream, stram);
                stram.Flush();
                stram.Close();
            }
        }

        /// <summary>
        /// A new GUID per message keeps folders under the root from colliding, even for identical
        /// senders and recipients.
        /// </summary>
        private void _CreateQueueMessageInformationFolder()
        {
            //create a unique folder name

            this.QueueMessageInformationFolderPath = Path.Combine(_RootFolderPath, Guid.NewGuid().ToString());
            Directory.CreateDirectory(this.QueueMessageInformationFolderPath);
        }

        /// <summary>
        /// Gets or sets the from address of the message.
        /// </summary>
        public string From { get; set; }

        /// <summary>
        /// Gets or sets the to addresses of the message.
        /// </summary>
        public string[] To { get; set; }

        //the stream which can be used to send the message
        /// <summary>
        /// Gets the stream containing the message.
        /// </summary>
        public Stream Stream
        {
            get
            {
                // The file is opened lazily once and reused until CommitChanges or CleanUp closes
                // it; FileShare.Delete lets CleanUp remove the folder while a reader still holds
                // it.
                return (_Stream = _Stream ?? File.Open(this.QueueMessagePath, FileMode.Open, FileAccess.Read, FileShare.Delete));
            }
        }

        //the directory where all info is stored
        /// <summary>
        /// Gets or sets the folder path of the information.
        /// </summary>
        public string QueueMessageInformationFolderPath { get; set; }

        /// <summary>
        /// Gets the path of the message to be sent.
        /// </summary>
        public string QueueMessagePath
        {
            get
            {
                return Path.Combine(this.QueueMessageInformationFolderPath, _EMLFileName);
            }
        }

        /// <summary>
        /// Gets the path of the settings stored for the queued message.
        /// </summary>
        public string QueueMessageSettingsPath
        {
            get
            {
                return Path.Combine(this.QueueMessageInformationFolderPath, _SettingsFileName);
            }
        }

        //how often had the sending failed
        /// <summary>
        /// Gets or sets the retry count of the message.
        /// </summary>
        public int RetryCount { get; set; }

        //commit all changes made to the object (such as the retry count)
        /// <summary>
        /// Commits any changes made.
        /// </summary>
        public void CommitChanges()
        {
            // The message stream is released before the settings are written, so the folder holds
            // no open handle after a commit.
            _CloseStream();

            _Commit();
        }

        private void _CloseStream()
        {
            if (_Stream != null)
            {
                _Stream.Close();
                _Stream.Dispose();
                _Stream = null; //not serialized
            }
        }

        //load a file from disk
        /// <summary>
        /// Loads a queued message from disk.
        /// </summary>
        /// <param name="filePath">File path.</param>
        /// <returns>The loaded queued message information.</returns>
        public static QueueMessageInformation Load(string filePath)
        {
            QueueMessageInformation result;

            XmlSerializer ser = new XmlSerializer(typeof(QueueMessageInformation));
            // Sharing read, write and delete lets the queue load the settings while another
            // instance rewrites or removes the same folder.
            using (FileStream stream = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Write | FileShare.Delete))
            {
                result = (QueueMessageInformation)ser.Deserialize(stream);
            }


            // The settings can outlive the message body, so a settings file whose message.eml is
            // gone is rejected here rather than queued with nothing to send.
            if (!File.Exists(result.QueueMessagePath))
            {
                throw new FileNotFoundException(result.QueueMessagePath);
            }

            return result;
        }

        private void _Commit()
        {
            XmlSerializer serializer = new XmlSerializer(this.GetType());

            // File.Create truncates any earlier settings.xml, so each commit replaces the stored
            // retry count rather than appending to it.
            using (FileStream stream = File.Create(this.QueueMessageSettingsPath))
            {
                serializer.Serialize(stream, this);
            }
        }

        /// <summary>
        /// Cleans up the files references by the <see cref="QueueMessageInformation"/> class.
        /// </summary>
        public void CleanUp()
        {
            // The message file must be closed first, or deleting message.eml could fail while this
            // instance still reads it.
            _CloseStream();

            List<string> lstPath = new List<string>();
            lstPath.AddRange(new String[] {this.QueueMessagePath, this.QueueMessageSettingsPath});

            foreach (string strFile in lstPath)
            {
                try
                {
                    File.Delete(strFile);
                }
                catch
                {
                    //if this does not work for some reason there is nothing that we can do
                }
            }

            try
            {
                // The recursive delete also removes anything left in the GUID folder after the two
                // named files, and failures are ignored so cleanup never throws.
                Directory.Delete(this.QueueMessageInformationFolderPath, true);
            }
            catch
            {
                //if this does not work for some reason there is nothing that we can do
            }
        }
    }
}
