/*
 * Parses the command line into wizard settings and hosts a two-page wizard. The constructor walks
 * the arguments, stores the my.ini path, the solution file path and the mode in fields, and sets
 * the automatic flag whenever any argument is given. _GetArgumentValue gathers the words that
 * follow a key. The Load handler runs after construction and hands those fields to the welcome and
 * mode pages. Help keys end the process at once, and an unknown key or mode raises an
 * ApplicationException out of the constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using Dravodor.JalmeZo.ApplicationServer.SolutionDeployer.MySQL.Pages;

namespace Dravodor.JalmeZo.ApplicationServer.SolutionDeployer.MySQL
{
	using Resources = Dravodor.JalmeZo.ApplicationServer.SolutionDeployer.MySQL.Resource;
	/// <summary>
	/// Основная форма сборки
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
	public partial class MainForm : Dravodor.FUIS.Wizard.Master
	{
		#region "Fields"

		/// <summary>
		/// Keys that end a value run in _GetArgumentValue; the lookup there ignores case, while the
		/// constructor's switch matches keys exactly.
		/// </summary>
		private static readonly string[] ArgsKeys = new string[]
		{
			"?",
			"-?",
			"/?",
			"-pmi",
			"-fp",
			"-m",
		};

		private bool _Auto;
		private Mode _WizardMode;
		private string _FilePath;
		private string _MyIniFilePath;

		#endregion

		#region "Methods"

		/// <summary>
		/// Получить значение, указанное в качестве аргумента командной строки
		/// </summary>
		/// <param name="args">Аргументы</param>
		/// <param name="index">Текущий индекс аргументов</param>
		/// <returns>Значение, указанное в аргументе командной строки</returns>
		private static string _GetArgumentValue(string[] args, ref int index)
		{
			if (index >= args.Length - 1)
			{
				throw new ApplicationException(string.Format(Resources.ParameterAbsense, args[index]));
			}
			else
			{
				string s = string.Empty;
				Dictionary<string, object> argsKeys = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
				for (int iArgsKey = 0; iArgsKey < ArgsKeys.Length; iArgsKey++)
				{
					argsKeys[ArgsKeys[iArgsKey]] = null;
				}
				// Joins every following argument with single spaces until the next one is a key or
				// the arguments run out, and leaves index on the last word used so the caller's
				// loop resumes at the next key. Example: {"-fp", "d:\My", "File.xml", "-m",
				// "import"} from index 0 returns "d:\My File.xml" with index 2. If a key follows
				// at once, the result is empty and index is unchanged.
				while (index < args.Length)
				{
					if (index + 1 >= args.Length)
					{
						break;
					}
					if (argsKeys.ContainsKey(args[index + 1]))
					{
						break;
					}
					index += 1;
					if (!string.IsNullOrEmpty(s))
					{
						s += " ";
					}
					s += args[index];
				}
				return s;
			}
		}

		/// <summary>
		/// Load fires after the constructor, so the pages receive the parsed values; the mode stays
		/// Export when no -m was given.
		/// </summary>
		private void MainForm_Load(object sender, EventArgs e)
		{
			SetSequence(new Dravodor.FUIS.Wizard.Page[]{
				new WelcomePage(_Auto),
				new ChooseModePage(_Auto, _WizardMode, _MyIniFilePath, _FilePath),
			});
			Activate();
		}

		#endregion

		#region "Create/Destroy"

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="args">Аргументы командной строки</param>
		public MainForm(string[] args)
		{
			// HACK Устанавливаю языка для потока как CultureInfo.CurrentCulture
			Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
			// The culture assignment above must come before this call, since the resource lookups
			// here and in the lines below use the thread's UI culture.
			InitializeComponent();
			Text = string.Format(Resources.MainForm_Text, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
			// Any argument at all, even only -pmi, switches the wizard into automatic mode.
			_Auto = args.Length > 0;
			for (int iArgument = 0; iArgument < args.Length; iArgument++)
			{
				string key = args[iArgument];
				switch (key)
				{
					case "?":
					case "-?":
					case "/?":
						MessageBox.Show(
							string.Format(
								Resources.PossibleCLArguments,
								new object[]
								{
									Resources.HelpParameter,
									Environment.NewLine,
									Resources.WizardModeParameter,
									Environment.NewLine,
									Resources.DumpFilePathParameter,
									Environment.NewLine,
									Resources.MyIniFilePathParameter,
								}
							)
						);
						// Ends the process with code 2, the same code Main returns for a wizard
						// that does not finish with OK; later arguments are never read.
						Environment.Exit((int)(DialogResult.Cancel));
						break;

					case "-pmi":
						_MyIniFilePath = _GetArgumentValue(args, ref iArgument);
						break;

					case "-fp":
						_FilePath = _GetArgumentValue(args, ref iArgument);
						break;

					case "-m":
						string argumentValue = _GetArgumentValue(args, ref iArgument);
						// Mode values match case-sensitively, so "Import" is rejected; an empty
						// value, from a key that follows -m directly, also lands in default.
						switch (argumentValue)
						{
							case "export":
								_WizardMode = Mode.Export;
								break;

							case "import":
								_WizardMode = Mode.Import;
								break;

							default:
								throw new ApplicationException(string.Format(Resources.InvalidWizardMode, argumentValue));
						}
						break;

					default:
						throw new ApplicationException(string.Format(Resources.UnknowCLKey, key));
				}
			}
		}

		#endregion

		#region "Windows Forms Designer generated code"

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;

	    protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
			this.WizardTop.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// WizardTop
			// 
			this.WizardTop.BackgroundImage = Resources.install_banner;
			// 
			// MainForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.MinimizeBox = true;
			this.Name = "MainForm";
			this.SideBarImage = Resources.Side_banner;
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.WizardTop.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).EndInit();
			((System.Configuration.IPersistComponentSettings)(this)).LoadComponentSettings();
			this.ResumeLayout(false);
		}

		#endregion

		#region "Types"

		/// <summary>
		/// Режим мастера
		/// </summary>
		public enum Mode : int
		{
			/// <summary>
			/// Экспорт
			/// </summary>
			Export = 0,

			/// <summary>
			/// Импорт
			/// </summary>
			Import = 1,
		}

		#endregion
	}
}
