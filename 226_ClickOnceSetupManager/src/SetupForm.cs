/*
 * Lets a user point a ClickOnce deployment manifest at a new deployment address and re-sign it
 * with mage.exe. The three text boxes are checked by _ValidateInput on every edit and again before
 * setup, with faults shown through the error provider. Clicking setup runs these steps in order:
 * validate, check that mage.exe sits in the startup folder, load the manifest XML, rewrite the
 * deploymentProvider codebase, save the file, then call _SignWithMage. _SignWithMage runs mage,
 * shows its output and sets the result label. On load, the first .pfx file in the startup folder
 * fills the certificate box. Picking an .application file fills in a default address when none is
 * set.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Xml;
using System.Windows.Forms;

namespace ClickOnceSetupManager
{
    public partial class SetupForm : Form
    {
        /// <summary>
        /// Joined with Application.StartupPath in _ButtonSetup_Click, so mage.exe must sit beside
        /// this program's executable.
        /// </summary>
        const String MAGE_EXE = "mage.exe";

        public SetupForm()
        {
            InitializeComponent();
        }

        private void _ButtonBrowse_Click(object sender, EventArgs e)
        {
            var dlgResult = openFileDialogApp.ShowDialog();
            if (dlgResult == DialogResult.OK)
            {
                // Setting Text raises _TextBoxSrcFile_TextChanged, which revalidates the form and
                // may fill in the address.
                _TextBoxSrcFile.Text = openFileDialogApp.FileName;
            }
        }

        private void _ButtonBrowsePfxKey_Click(object sender, EventArgs e)
        {
            var dlgResult = openFileDialogCert.ShowDialog();
            if (dlgResult == DialogResult.OK)
            {
                // Setting Text raises _TextBoxCert_TextChanged, which revalidates the whole form.
                _TextBoxCert.Text = openFileDialogCert.FileName;
            }
        }

        /// <summary>
        /// Returns true if the file exists, with message left empty. Otherwise it fills message
        /// from Resource.FileNotFoundPattern and also shows a warning box, unless silent is set.
        /// </summary>
        bool _FileExists(String fileName, bool silent, out String message)
        {
            message = String.Empty;

            if (!File.Exists(fileName))
            {
                String msg = String.Format(Resource.FileNotFoundPattern, fileName);
                message = msg;

                if (!silent)
                {
                    MessageBox.Show(this, msg, Resource.FileNotFoundCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                return false;
            }

            return true;
        }

        bool _ValidateInput()
        {
            bool result = true;

            // All marks are cleared first so fields fixed since the last call lose their errors.
            // The checks below do not stop at the first failure, so every faulty field is marked
            // at once.
            errorProvider1.SetError(_TextBoxCert, null);
            errorProvider1.SetError(_TextBoxNetworkPath, null);
            errorProvider1.SetError(_TextBoxSrcFile, null);

            // проверка файла с ключом для подписи
            {
                if (String.IsNullOrWhiteSpace(_TextBoxCert.Text))
                {
                    errorProvider1.SetError(_TextBoxCert, Resource.NeedFill);
                    result = false;
                }
                else
                {
                    String errMsg;
                    // Silent, because this runs on each keystroke and must not pop up message
                    // boxes.
                    if (!_FileExists(_TextBoxCert.Text, true, out errMsg) )
                    {
                        errorProvider1.SetError(_TextBoxCert, errMsg);
                        result = false;
                    }
                }
            }

            // проверка файла приложения
            String srcFileName = null;
            {
                if (String.IsNullOrWhiteSpace(_TextBoxSrcFile.Text))
                {
                    errorProvider1.SetError(_TextBoxSrcFile, Resource.NeedFill);
                    result = false;
                }
                else
                {
                    String errMsg;
                    if (!_FileExists(_TextBoxSrcFile.Text, true, out errMsg) )
                    {
                        errorProvider1.SetError(_TextBoxSrcFile, errMsg);
                        result = false;
                    }
                    else
                    {
                        // Set only when the source file exists; the address check below then
                        // requires the address to end with this name.
                        srcFileName = Path.GetFileName(_TextBoxSrcFile.Text);
                    }
                }
            }

            // проверка адреса
            {
                String adrText = _TextBoxNetworkPath.Text;

                if (String.IsNullOrWhiteSpace(adrText))
                {
                    errorProvider1.SetError(_TextBoxNetworkPath, Resource.NeedFill);
                    result = false;
                }
                else if( !adrText.StartsWith("file://") && !adrText.StartsWith("http://") && !adrText.StartsWith("https://") )
                {
                    errorProvider1.SetError(_TextBoxNetworkPath, Resource.NetworkPrefix);
                    result = false;
                }
                else if( srcFileName != null && !adrText.EndsWith(srcFileName) )
                {
                    String errMsg = String.Format(Resource.MustEndWith, srcFileName);
                    errorProvider1.SetError(_TextBoxNetworkPath, errMsg);
                    result = false;
                }
            }

            return result;
        }

        private void _ButtonSetup_Click(object sender, EventArgs e)
        {
            try
            {
                // Nothing is written to the manifest unless every field passes.
                if (!_ValidateInput())
                {
                    return;
                }

                // проверка пути к mage.exe
                String mageFile = Path.Combine(Application.StartupPath, MAGE_EXE);
                {
                    String message;
                    // Not silent, so a missing mage.exe gives a warning box and the click ends
                    // before the manifest is touched.
                    if (!_FileExists(mageFile, false, out message))
                    {
                        return;
                    }
                }

                // получение файлов
                String srcFile = _TextBoxSrcFile.Text;
                String certFile = _TextBoxCert.Text;
                String certPsw = _TextBoxCertPsw.Text;

                // обработка файла
                XmlDocument doc = new XmlDocument();
                doc.Load(srcFile);

                // найти тег deploymentProvider с атрибутом codebase
                XmlNamespaceManager nmgr = new XmlNamespaceManager(doc.NameTable);
                nmgr.AddNamespace("ns", "urn:schemas-microsoft-com:asm.v2");
                // Manifest elements are in the asm.v2 namespace, so the XPath needs a prefix bound
                // to it. Unprefixed names would match nothing.
                XmlNode nodeProvider = doc.SelectSingleNode("//ns:deploymentProvider[@codebase]", nmgr);

                // запись файла
                XmlAttribute codebase = nodeProvider.Attributes["codebase"];
                // The rewritten manifest is saved before signing, so the file on disk changes even
                // if mage then fails. Any exception here, such as no matching node, goes to the
                // catch below.
                codebase.Value = _TextBoxNetworkPath.Text;
                doc.Save(srcFile);

                // Cleared so a previous result is not shown while mage runs.
                _LabelResult.Text = String.Empty;
                bool mageSuccess = _SignWithMage(mageFile, srcFile, certFile, certPsw);
                if( mageSuccess )
                {
                    _LabelResult.Text = Resource.Success;
                    _LabelResult.ForeColor =Color.DarkGreen;
                }
                else
                {
                    _LabelResult.Text = Resource.ErrorOccured;
                    _LabelResult.ForeColor = Color.Red;
                }

            }
            catch (Exception ex)
            {
                // An exception from any step above is shown in a dialog titled with the form's
                // caption.
                Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(ex, this.Text);
            }
        }

        /// <summary>
        /// Builds the mage command line, runs it with no window, and reads all of standard output.
        /// It judges success from that text and copies the text into the result box.
        /// </summary>
        bool _SignWithMage(String mageFile, String srcFile, String keyFileName, String keyPassword)
        {
            bool result = false;

            // Формирование параметров
            String arguments = String.Format("-Sign \"{0}\" -CertFile \"{1}\" ", srcFile, keyFileName);

            if (!String.IsNullOrWhiteSpace(keyPassword))
            {
                // Added only for a non-blank password, with quotes escaped by a backslash: ab"c
                // becomes -Password "ab\"c".
                String pswLiteral = String.Format(" -Password \"{0}\"", keyPassword.Replace("\"", "\\\""));
                arguments += pswLiteral;
            }

            ProcessStartInfo info = new ProcessStartInfo();
            info.Arguments = arguments;
            info.FileName = mageFile;
            info.UseShellExecute = false;
            info.CreateNoWindow = true;
            info.RedirectStandardOutput = true;
            info.StandardOutputEncoding = Encoding.GetEncoding(866);

            String procOutput;
            using (Process proc = Process.Start(info))
            {
                // Reading all output before WaitForExit keeps the child from blocking on a full
                // output pipe while this thread waits for it to exit.
                procOutput = proc.StandardOutput.ReadToEnd();
                proc.WaitForExit();
            }

            // Success is judged only by both words appearing in the output; the exit code is not
            // read.
            if( procOutput.Contains("successfully") && procOutput.Contains("signed"))
            {
                result = true;
            }

            _TextBoxResult.Text = procOutput;

            return result;
        }

        private void _TextBoxSrcFile_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Only the error marks matter here; the result is ignored.
                _ValidateInput();

                String fileName = Path.GetFileName(_TextBoxSrcFile.Text);
                String ext = Path.GetExtension(fileName);

                // Смотреть только за .application
                if (String.Compare(ext, ".application", true) == 0)
                {
                    String adrText = _TextBoxNetworkPath.Text;

                    if (String.IsNullOrWhiteSpace(adrText) || String.Compare(adrText, "file://", true) == 0)
                    {
                        _TextBoxNetworkPath.Text = "file://MyServer/ClientClickOnce/" + fileName;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void _TextBoxNetworkPath_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Exceptions during typing are swallowed so editing is never interrupted.
                _ValidateInput();
            }
            catch (Exception)
            {
            }
        }

        private void _TextBoxCert_TextChanged(object sender, EventArgs e)
        {
            try
            {
                _ValidateInput();
            }
            catch (Exception)
            {
            }
        }

        private void SetupForm_Load(object sender, EventArgs e)
        {
            // Filling the certificate box here raises its TextChanged, so the form is validated
            // once as it opens.
            _LoadDefaultPfxKey();

            _LabelResult.Text = String.Empty;
        }

        private void _LoadDefaultPfxKey()
        {
            String appDir = Application.StartupPath;
            DirectoryInfo dirInfo = new DirectoryInfo(appDir);

            // Takes the first .pfx the folder lists and stops; if there is none, the box stays
            // empty.
            foreach (var fileInfo in dirInfo.EnumerateFiles("*.pfx"))
            {
                _TextBoxCert.Text = fileInfo.FullName;
                break;
            }
        }
    }
}
