/*
 * Builds the wizard's main window and turns the command-line arguments into the settings that
 * drive it. The constructor reads keys into the connection string, dump file path, mode and clear
 * flag, with _GetArgumentValue collecting the value of each key. Any argument at all switches the
 * wizard to automatic mode. On Load these values go to the welcome page and to the mode page,
 * which builds the rest of the page sequence, and the splash window shown by Program is closed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Dravodor.FUIS.Wizard;

namespace Dravodor.JalmeZo.ApplicationServer.SolutionDeployer
{
	/// <summary>
	/// Представляет форму мастера экспорта/импорта решения JalmeZo.
	/// </summary>
	public class MainForm : Master
	{
		/// <summary>
		/// Export is the first member and therefore the default value, so a run with arguments but
		/// no -m exports.
		/// </summary>
		public enum Mode
		{
			/// <summary>
			/// Выгрузка данных решения в файл.
			/// </summary>
			Export,
			/// <summary>
			/// Загрузка данных решения с файла.
			/// </summary>
			Import,
		}

		/// <summary>
		/// Keys that end a value in _GetArgumentValue; an argument equal to one of these, in any
		/// letter case, is taken as the next key rather than as part of a value.
		/// </summary>
		private static string[] ArgsKeys = new string[]
		{
			"?", "-?", "/?", // для просмотра подсказки по параметрам запуска
			"-cs",	// ConnectionString
			"-f",	// FilePath
			"-m",	// WizardMode
			"-c",	// ClearDataBase
		};

		/// <summary>
		/// Открывает и возвращает значение параметра.
		/// </summary>
		/// <param name="args"></param>
		/// <param name="index"></param>
		/// <returns></returns>
		private static string _GetArgumentValue(string[] args, ref int index)
		{
			// The key is the last argument, so there is nothing to read as its value; for example
			// args {"-f"} with index 0 throws.
			if (index >= args.Length - 1)
				throw new System.ApplicationException(string.Format(Resource.ParameterAbsense, args[index]));

			string result = string.Empty;

			// A case-insensitive set is rebuilt on each call; only the keys matter and every value
			// stays null.
			System.Collections.Generic.Dictionary<string, Object> keys = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
			for (int i = 0; i < ArgsKeys.Length; i++)
				keys[ArgsKeys[i]] = null;

			// Joins the following words with single spaces until the next known key or the end,
			// moving index onto the last word used. Example: {"-f","C:\My","Docs","-m","import"}
			// from index 0 returns "C:\My Docs" and leaves index at 2. If a key follows directly,
			// as in "-f -m", the result is empty.
			while (true)
			{
				if (args.Length <= index + 1)
					return result;
				if (keys.ContainsKey(args[index + 1]))
					return result;

				index++;

				if (!string.IsNullOrEmpty(result))
					result += " ";
				result += args[index];
			}
		}

		private string _ConnectionString;
		private Mode _WizardMode;
		private string _FilePath;
		private bool _Auto;
		private bool _ClearDataBase;

		/// <summary>
		/// Создаёт новый экземпляр формы <see cref="MainForm">MainForm</see>.
		/// </summary>
		public MainForm(string[] args)
		{
			// Copies the regional culture to the UI culture before InitializeComponent and any
			// Resource lookup, so the texts load in that culture.
			System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;

			InitializeComponent();

			this.Text = string.Format(Resource.MainForm_Text, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);

			// Any argument, even only -c, turns on automatic mode; without -m the mode stays
			// Export.
			_Auto = args.Length > 0;

			for (int i = 0; i < args.Length; i++)
			{
				string arg = args[i];

				// Keys are compared here with exact case, and an argument that matches no case
				// aborts construction with ApplicationException.
				switch (arg)
				{
					case "?":
					case "-?":
					case "/?":
						System.Windows.Forms.MessageBox.Show(
							string.Format(
								Resource.PossibleCLArguments,
								Resource.HelpParameter,
								string.Format(Resource.ConnectionStringParameter, Dravodor.JalmeZo.ApplicationServer.ProductName.Name),
								Resource.DumpFilePathParameter,
								Resource.WizardModeParameter,
								Resource.DataStorageClearenceParameter,
								Resource.DataStorageClearensParameterNote,
								Resource.CreateNewGUID
							),
							Resource.CommanLineHelp,
							System.Windows.Forms.MessageBoxButtons.OK,
							System.Windows.Forms.MessageBoxIcon.Information
						);

						// The process ends here with exit code 2, so the wizard never opens and
						// later arguments are not read.
						Environment.Exit(2);
						break;

					// CS
					case "-cs":
						// i is passed by ref so the loop resumes after the words taken as the
						// value.
						_ConnectionString = _GetArgumentValue(args, ref i);
						break;

					case "-f":
						_FilePath = _GetArgumentValue(args, ref i);
						break;

					case "-m":
						string mode = _GetArgumentValue(args, ref i);
						// Only the lowercase words export and import are accepted.
						switch (mode)
						{
							case "export":
								_WizardMode = Mode.Export;
								break;

							case "import":
								_WizardMode = Mode.Import;
								break;

							default:
								throw new System.ApplicationException(string.Format(Resource.InvalidWizardMode, mode));
						}
						break;

					case "-c":
						_ClearDataBase = true;
						break;

					default:
						throw new System.ApplicationException(string.Format(Resource.UnknowCLKey, arg));
				}
			}
		}

		#region Events

		/// <summary>
		/// Hands the parsed settings to the first two pages; ChooseModePage appends the remaining
		/// pages when it is validated.
		/// </summary>
		private void MainForm_Load(object sender, EventArgs e)
		{
		    SetSequence(
				new Pages.WelcomePage(_Auto),
				new Pages.ChooseModePage(_Auto, _WizardMode, _FilePath, _ConnectionString, _ClearDataBase));

			// необходимо явно показать окно мастера
			this.Activate();

			// Спрятать closes the splash window and returns true only if one was shown, and in
			// that case the wizard is activated again to come back to the front.
			if (ФормаЗапускаМастера.Спрятать())
				this.Activate();
		}

		#endregion

		#region IDisposable Members

		/// <summary>
		/// Очищает все используемые ресурсы.
		/// </summary>
		/// <param name="disposing">Истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
		protected override void Dispose(bool disposing)
		{
			// components may be null, so it is disposed only when present.
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (MainForm));
			this.WizardTop.SuspendLayout();
			((System.ComponentModel.ISupportInitialize) (this.LogoPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// WizardTop
			// 
			this.WizardTop.BackgroundImage = global::Dravodor.JalmeZo.ApplicationServer.SolutionDeployer.Properties.Resources.install_banner;
			// 
			// MainForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Logo = null;
			this.MinimizeBox = true;
			this.Name = "MainForm";
			this.SideBarImage = global::Dravodor.JalmeZo.ApplicationServer.SolutionDeployer.Properties.Resources.Side_banner;
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.WizardTop.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize) (this.LogoPictureBox)).EndInit();
			((System.Configuration.IPersistComponentSettings) (this)).LoadComponentSettings();
			this.ResumeLayout(false);

		}

		private System.ComponentModel.IContainer components;

		#endregion
	}
}
