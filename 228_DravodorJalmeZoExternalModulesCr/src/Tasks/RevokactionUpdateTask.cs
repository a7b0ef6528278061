/*
 * Downloads a revocation list from a URL stored on the library object and copies it into the
 * revoked-certificates folder, where the revocation manager picks it up on its next
 * resynchronisation. Execute reads the URL, retries the download, then copies the file out of a
 * temporary folder. _DownloadFile creates that folder and deletes it on failure. A flag makes an
 * overlapping call return at once, and failures end in a log entry rather than an exception.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Cache;

using Dravodor.TemplateLibrary;

using Dravodor.JalmeZo.ApplicationServer;
using DS;


namespace Dravodor.JalmeZo.ExternalModules.CryptoCertificatesCenter.Tasks
{
    class RevokactionUpdateTask
    {
        ISession _SessionAdmin;
        string _CertificatesRevokedDirectory;

        volatile bool _TaskIsRunning;

        public RevokactionUpdateTask(ISession sessionAdmin, string certificatesRevokedDirectory)
        {
            _SessionAdmin = sessionAdmin;
            _CertificatesRevokedDirectory = certificatesRevokedDirectory;
        }

        public bool IsRunning
        {
            get { return _TaskIsRunning; }
        }

        internal void Execute()
        {
            if (_TaskIsRunning) return;
            _TaskIsRunning = true;

            try
            {

                TraceSources.Main.Instance.TraceInformation("RevokactionUpdateTask start");

                var props = _SessionAdmin.ObjectDataManager.GetProperties(Schema.Library.ObjectID, Schema.Library.Attributes.RevokedCertificatesUrl.Tag);

                if (props == null || props.Length == 0)
                {
                    TraceSources.Main.Instance.TraceError(string.Format("RevokactionUpdateTask: object {0} not exists", Schema.Library.ObjectID.ToStringRepresentation()));
                    return;
                }
                // The returned property is used as the URL only when its tag matches the requested
                // one. Any other tag means no URL is set.
                if (!props[0].PropertyTag.IsEquals(Schema.Library.Attributes.RevokedCertificatesUrl.Tag))
                {
                    TraceSources.Main.Instance.TraceError("RevokactionUpdateTask: URL for download not specified");
                    return;
                }

                string url = props[0].Value.GetstrVal();

                string downloadedFile = null;

                int attemptsCounter = 0;

                // Up to ten attempts are made, with a ten-second sleep after each failure,
                // including the last. Ten failures therefore cost about 100 seconds before the
                // task gives up with downloadedFile still null.
                do
                {
                    attemptsCounter++;

                    string errorMessage;

                    //Downloading
                    if (_DownloadFile(url, out downloadedFile, out errorMessage))
                    {
                        break;
                    }
                    else TraceSources.Main.Instance.TraceError(string.Format("RevokactionUpdateTask: trying to download: {0}, error: {1}", url, errorMessage));

                    System.Threading.Thread.Sleep(10000);
                }
                while (attemptsCounter < 10);

                if (downloadedFile == null)
                {
                    TraceSources.Main.Instance.TraceError("RevokactionUpdateTask: cannot update revoked certificates, stopping.");
                    return;
                }

                string crlFileName = System.IO.Path.GetFileName(downloadedFile);
                string crlNewFilePath = System.IO.Path.Combine(_CertificatesRevokedDirectory, crlFileName);

                try
                {
                    // An existing file with the same name is overwritten. The temporary folder is
                    // deleted even if the copy fails, and that failure is then logged by the outer
                    // catch.
                    System.IO.File.Copy(downloadedFile, crlNewFilePath, true);
                }
                finally
                {
                    System.IO.Directory.Delete(System.IO.Path.GetDirectoryName(downloadedFile), true);
                }

                TraceSources.Main.Instance.TraceInformation("RevokactionUpdateTask finish");

            }
            catch (Exception exc)
            {
                TraceSources.Main.Instance.TraceError("RevokactionUpdateTask: " + exc.ToString());
            }
            finally
            {
                // Runs on every exit, including the early returns, so the task can start again.
                _TaskIsRunning = false;
            }
        }

        bool _DownloadFile(string url, out string resultFilePath, out string errorMessage)
        {
            bool result = false;
            resultFilePath = null;
            errorMessage = null;
            string directory = null;

            try
            {
                // The local name is the last segment of the URL. Each attempt uses a new
                // GUID-named folder under TEMP, so attempts do not collide. On failure that folder
                // is removed here, ignoring delete errors; on success the caller deletes it.
                string localFileName = System.IO.Path.GetFileName(url);
                directory = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.Environment.GetEnvironmentVariable("TEMP"), Guid.NewGuid().ToString())).FullName;
                string localFile = System.IO.Path.Combine(directory, localFileName);

                using (WebClient client = new WebClient())
                {
                    client.DownloadFile(url, localFile);
                }

                result = true;
                resultFilePath = localFile;
                errorMessage = null;
            }
            catch (Exception exc)
            {
                errorMessage = exc.Message;
                if (directory != null) try { System.IO.Directory.Delete(directory, true); } catch { }
            }

            return result;
        }
    }
}
