/*
 * The last page of the configurator wizard. When shown, it either closes the wizard at once if
 * auto close was requested, or tries a test connection using the connection string it was given
 * and offers to start the admin tool only if that connection works. On validation it either
 * restarts the wizard at the action selection page or launches the updater with an "admin"
 * argument. The updater launch depends on _ConnectionStringFull, which only ShowPage assigns, and
 * the admin box is ticked in code only after that assignment. The three link labels open site
 * addresses and ignore any failure.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.ЭкземплярыСервера;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.КомпонентыНастройки;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Properties;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Утилиты;
using Dravodor.FUIS.Wizard;
using Dravodor.FUIS.Wizard.Blocks;
using System.Text;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator
{
	public class ФинишнаяСтраница : Page
	{
		/// <summary>
		/// Set by the uninstall page through АвтоЗакрытие, then read and cleared by ShowPage, so it
		/// affects only the next showing.
		/// </summary>
		private bool _АвтоЗакрытие;
		/// <summary>
		/// Holds the session returned by the test connection in ShowPage.
		/// </summary>
		private ISession _Session;
        /// <summary>
        /// Built in ShowPage from СтрокаПодключения with the login keys replaced. It is passed to
        /// the updater on the command line and is the base for the stored user config.
        /// </summary>
        private string _ConnectionStringFull;
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.LinkLabel _LinkLabelDemoVideo;
		private System.Windows.Forms.LinkLabel _LinkLabelForum;
		private System.Windows.Forms.LinkLabel _LinkLabelJalmeZoSite;
        private System.Windows.Forms.CheckBox _CheckBoxStartAdmin;

		public ФинишнаяСтраница()
		{
			InitializeComponent();
		}

		/// <summary>
		/// When true at the next ShowPage, the page closes the wizard with DialogResult.OK instead
		/// of showing anything.
		/// </summary>
		public bool АвтоЗакрытие
		{
			get { return _АвтоЗакрытие; }
			set { _АвтоЗакрытие = value; }
		}

		/// <summary>
		/// Shows or hides the restart box. The uninstall page sets this to false in silent mode.
		/// </summary>
		public bool ПоказЧекбокса
		{
			get { return checkBox1.Visible; }
            set { checkBox1.Visible = value; }
		}

        /// <summary>
        /// Supplied by other wizard pages. When null or empty, ShowPage skips the test connection
        /// and leaves the admin box as the designer set it.
        /// </summary>
        public string СтрокаПодключения
        {
            get;
            set;
        }

        #region Handlers

        private void ФинишнаяСтраница_ValidatePage(object sender, System.ComponentModel.CancelEventArgs e)
        {
			// Restart takes precedence. Cancelling validation keeps the wizard open and returns it
			// to the action selection page. In that case the admin tool is not started.
			if (checkBox1.Checked)
			{
				Master.Restart( Master.GetPage(typeof(СтраницаВыбораДействия)) );
				e.Cancel = true;
			}
			else
			{
				if ( _CheckBoxStartAdmin.Checked )
				{
					_StartAdmin();
				}
			}
        }

		private void ФинишнаяСтраница_ShowPage(object sender, ShowEventArgs e)
		{
			// Auto close is one-shot. It is reset so the page behaves normally when shown again
			// after a restart. The restart box is cleared so closing cannot trigger a restart.
			if ( _АвтоЗакрытие )
			{
				_АвтоЗакрытие = false;
				checkBox1.Checked = false;
				((Form)Master).DialogResult = DialogResult.OK;
				((Form)Master).Close();
			}
            else
            {
                // A test connection decides whether the admin option is offered. The checkbox
                // stays hidden unless the connection succeeds, and failures are silent.
                if (!String.IsNullOrEmpty(СтрокаПодключения))
                {
                    // Parse turns the string into key/value pairs. The three keys below are added
                    // or overwritten, and Compile turns the pairs back into one string.
                    StringDictionary connectionStringParse = ConnectionString.Parse(СтрокаПодключения);
                    connectionStringParse["AuthenticationAlgorithm"] = "JalmeZo";
                    connectionStringParse["Login"] = "Administrator";
                    connectionStringParse["Password"] = "123";
                    _ConnectionStringFull = ConnectionString.Compile(connectionStringParse);
                    try
                    {
                        // If Connect throws, the two checkbox lines are skipped and the admin
                        // option stays hidden, but _ConnectionStringFull has already been
                        // assigned.
                        _Session = (ISession)Connector.Connect( _ConnectionStringFull );
                        _CheckBoxStartAdmin.Checked = true;
                        _CheckBoxStartAdmin.Visible = true;
                    }
                    catch ( Exception ){}
                }
            }
		}

		/// <summary>
		/// Each of the three link handlers creates СсылкиНаСайт and passes one of its addresses to
		/// Process.Start, which opens it with the shell's default handler. Any exception is ignored
		/// and the page stays as it is.
		/// </summary>
		private void _LinkLabelJalmeZoSite_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				var СсылкиНаСайт = new СсылкиНаСайт();
                Process.Start(СсылкиНаСайт.SiteLink);
			}
			catch (Exception){}
		}

		private void _LinkLabelForum_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				var СсылкиНаСайт = new СсылкиНаСайт();
                Process.Start(СсылкиНаСайт.ForumLink);
			}
			catch (Exception){}
		}

		private void _LinkLabelDemoVideo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				var СсылкиНаСайт = new СсылкиНаСайт();
                Process.Start(СсылкиНаСайт.HelpMaterialsLink);
			}
			catch (Exception){}
		}

        #region Запуск процесса Dravodor.JalmeZo.Updater.exe

        /// <summary>
        /// The name must match the embedded resource exactly. If no resource has that name, the
        /// null stream makes the StreamReader constructor throw.
        /// </summary>
        private string _LoadStringFromResource(string resourceFileName)
        {
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceFileName))
            {
                using (StreamReader reader = new StreamReader(stream))
                {
                    string resultString = reader.ReadToEnd();
                    return resultString;
                }
            }
        }

        /// <summary>
        /// The steps run in order: find the updater executable, stop with a message if it is
        /// missing, build the user config from the embedded template, write it under
        /// ApplicationData only when absent, and then start the updater.
        /// </summary>
        private void _StartAdmin()
        {
            string currentDirectory = AppDomain.CurrentDomain.BaseDirectory;

            string updaterExeName;
            // The updater is located relative to the base directory. Its layout differs when that
            // path contains RalteVan.
            if (currentDirectory.Contains("RalteVan"))
            {
                // Contains is case-sensitive, so a base path with "RalteVan" in different casing
                // takes the other branch. Path.Combine keeps the ".." segment as written.
                updaterExeName = Path.Combine(currentDirectory, @"..\RalteVan Administrator\Dravodor.JalmeZo.Updater.exe");
            }
            else
            {
                updaterExeName = Path.Combine(currentDirectory, "Dravodor.JalmeZo.Updater.exe");
            }

            if (!File.Exists(updaterExeName))
            {
                string messageInfo = string.Format("File '{0}' not found", updaterExeName);
                MessageBox.Show(this, messageInfo, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The resource name must match the embedded file's full manifest name, with the
            // namespace prefix.
            string шаблонНастроек = _LoadStringFromResource("Dravodor.JalmeZo.ApplicationServer.Host.Configurator.adminconfig.xml");

            var connectionStringParse = ConnectionString.Parse(_ConnectionStringFull);
            // The user config stores a fixed password value in place of the one used for the test
            // connection.
            connectionStringParse["Password"] = "{fd}4275144621234819B75299369536BF06";
            string connectionStringFull = ConnectionString.Compile(connectionStringParse);
			// The template is a format string. Its single {0} receives the connection string, so
			// any literal braces in it must be doubled.
			string настройкиПользователя = string.Format(шаблонНастроек, connectionStringFull);

            // Application.CompanyName comes from the assembly's company attribute. The folder is
            // created when missing so that the file write below has somewhere to go.
            string updaterFoderName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Application.CompanyName, "Dravodor.JalmeZo.Updater");
            if (!Directory.Exists(updaterFoderName))
            {
                Directory.CreateDirectory(updaterFoderName);
            }

            string имяФайлаНастроек = Path.Combine(updaterFoderName, "Dravodor.JalmeZo.Updater_user.config");
            // An existing config is never overwritten, so settings written earlier win.
            if (!File.Exists(имяФайлаНастроек))
            {
                File.WriteAllText(имяФайлаНастроек, настройкиПользователя, Encoding.UTF8);
            }

            // The full connection string follows "admin" as a single argument string.
            string argument = "admin " + _ConnectionStringFull;
            
            // The working directory is the updater's own folder, not the configurator's. The
            // started process is not waited on, and the Process returned is not used further.
            ProcessStartInfo startInfo = new ProcessStartInfo(updaterExeName, argument);
            startInfo.WorkingDirectory = Path.GetDirectoryName(updaterExeName);
            Process p = Process.Start( startInfo );
        }

        #endregion

        #endregion

        protected override void Dispose( bool disposing )
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region Code generated by Windows Forms Designer

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ФинишнаяСтраница));
			this.label1 = new System.Windows.Forms.Label();
			this._LinkLabelDemoVideo = new System.Windows.Forms.LinkLabel();
			this._LinkLabelForum = new System.Windows.Forms.LinkLabel();
			this._LinkLabelJalmeZoSite = new System.Windows.Forms.LinkLabel();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this._CheckBoxStartAdmin = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// _LinkLabelDemoVideo
			// 
			resources.ApplyResources(this._LinkLabelDemoVideo, "_LinkLabelDemoVideo");
			this._LinkLabelDemoVideo.Name = "_LinkLabelDemoVideo";
			this._LinkLabelDemoVideo.TabStop = true;
			this._LinkLabelDemoVideo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._LinkLabelDemoVideo_LinkClicked);
			// 
			// _LinkLabelForum
			// 
			resources.ApplyResources(this._LinkLabelForum, "_LinkLabelForum");
			this._LinkLabelForum.Name = "_LinkLabelForum";
			this._LinkLabelForum.TabStop = true;
			this._LinkLabelForum.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._LinkLabelForum_LinkClicked);
			// 
			// _LinkLabelJalmeZoSite
			// 
			resources.ApplyResources(this._LinkLabelJalmeZoSite, "_LinkLabelJalmeZoSite");
			this._LinkLabelJalmeZoSite.Name = "_LinkLabelJalmeZoSite";
			this._LinkLabelJalmeZoSite.TabStop = true;
			this._LinkLabelJalmeZoSite.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._LinkLabelJalmeZoSite_LinkClicked);
			// 
			// checkBox1
			// 
			resources.ApplyResources(this.checkBox1, "checkBox1");
			this.checkBox1.AutoEllipsis = true;
			this.checkBox1.Image = global::Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Properties.Resources.RestartHS;
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.UseVisualStyleBackColor = true;
			// 
			// _CheckBoxStartAdmin
			// 
			resources.ApplyResources(this._CheckBoxStartAdmin, "_CheckBoxStartAdmin");
			this._CheckBoxStartAdmin.Name = "_CheckBoxStartAdmin";
			this._CheckBoxStartAdmin.UseVisualStyleBackColor = true;
			// 
			// ФинишнаяСтраница
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this._CheckBoxStartAdmin);
			this.Controls.Add(this._LinkLabelDemoVideo);
			this.Controls.Add(this._LinkLabelForum);
			this.Controls.Add(this._LinkLabelJalmeZoSite);
			this.Controls.Add(this.checkBox1);
			this.Controls.Add(this.label1);
			this.Finished = true;
			this.Name = "ФинишнаяСтраница";
			this.PageLayout = Dravodor.FUIS.Wizard.PageLayout.Exterior;
			this.ShowPage += new Dravodor.FUIS.Wizard.Page.ShowEventHandler(this.ФинишнаяСтраница_ShowPage);
			this.ValidatePage += new System.ComponentModel.CancelEventHandler(this.ФинишнаяСтраница_ValidatePage);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.checkBox1, 0);
			this.Controls.SetChildIndex(this._LinkLabelJalmeZoSite, 0);
			this.Controls.SetChildIndex(this._LinkLabelForum, 0);
			this.Controls.SetChildIndex(this._LinkLabelDemoVideo, 0);
			this.Controls.SetChildIndex(this._CheckBoxStartAdmin, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
