using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using Dravodor.FUIS.Wizard;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.DepartmentImporter.Plugin.Tests
{
	public class DepartmentImporterTests : IDisposable
	{
		readonly string _Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

		public DepartmentImporterTests()
		{
			Directory.CreateDirectory(_Folder);
		}

		public void Dispose()
		{
			Directory.Delete(_Folder, true);
		}

		/// <summary>The plug-in as the client loads it from its Plugins folder: its types are named as strings.</summary>
		static Assembly PlugIn
		{
			get { return global::JalmeZo.ClientPluginJobs.PluginClient.LoadPlugin("Dravodor.JalmeZo.DepartmentImporter.Plugin"); }
		}

		static Master NewWizard()
		{
			return (Master)Activator.CreateInstance(PlugIn.GetType("Dravodor.JalmeZo.DepartmentImporter.Plugin.Wizard.Wizard"), new object[] { null });
		}

		[Fact]
		public void TheWizardReadsTheChosenSheetsOfAnImportFileIntoDepartments()
		{
			string file = Path.Combine(_Folder, "staff.xlsx");
			ImportFile.Write(file,
				("Organisation", new[]
				{
					new[] { "Код", "Подразделение" },
					new[] { "00.00.0.00.00.00", "Головное предприятие" },
					new[] { "00.00.0.01.00.00", "Бухгалтерия" },
					new[] { "00.00.0.01.00.01", "Расчётный отдел" },
					new[] { "", "" },
					new[] { "Итого", "3" },
				}),
				("Notes", new[] { new[] { "nothing", "to import" } }));

			using (var wizard = NewWizard())
			{
				// The file page opens the workbook; the sheet page lists its sheets.
				var selectFile = wizard.CurrentPage;
				selectFile.GetType().GetProperty("FileName").SetValue(selectFile, file);
				wizard.MoveNext();
				var sheets = wizard.CurrentPage.Controls.OfType<CheckedListBox>().Single();
				Assert.Equal(new[] { "Organisation", "Notes" }, sheets.Items.Cast<string>());

				// The departments of the chosen sheet, in its order, to be created by DepartmentCreator.
				wizard.GetType().GetProperty("SheetNames").SetValue(wizard, new[] { "Organisation" });
				var departments = (Array)wizard.GetType().GetMethod("ReadDepartments", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(wizard, null);
				var read = departments.Cast<object>().Select(d => Tuple.Create(
					(string)d.GetType().GetProperty("Code").GetValue(d), (string)d.GetType().GetProperty("Name").GetValue(d), (bool)d.GetType().GetProperty("MainDepartment").GetValue(d)));
				Assert.Equal(new[]
				{
					Tuple.Create("00.00.0.00.00.00", "Головное предприятие", true),
					Tuple.Create("00.00.0.01.00.00", "Бухгалтерия", false),
					Tuple.Create("00.00.0.01.00.01", "Расчётный отдел", false),
				}, read);
			}
		}

		[Fact]
		public void TheFilePageKeepsTheWizardOnAFileThatIsNotThere()
		{
			using (var wizard = NewWizard())
			{
				var selectFile = wizard.CurrentPage;
				selectFile.GetType().GetProperty("FileName").SetValue(selectFile, Path.Combine(_Folder, "missing.xlsx"));
				wizard.MoveNext();
				Assert.Same(selectFile, wizard.CurrentPage);
			}
		}

		[Fact]
		public void TheImportNeedsADefaultDepartmentTemplate()
		{
			using (var wizard = NewWizard())
			{
				// Reaching the import page runs the import; without a default template it stops on the actions' error page.
				wizard.CurrentPage = wizard.Pages.Single(p => p.GetType().Name == "ProgressPage");
				var error = Assert.IsType<Dravodor.FUIS.Wizard.Blocks.ActionsErrorPage>(wizard.CurrentPage);
				Assert.IsType<ApplicationException>(error.Exception);
				Assert.Equal(new ResourceManager("Dravodor.JalmeZo.DepartmentImporter.Plugin.Resource", PlugIn).GetString("DefaultDepartmentTemplateNotSpecified"), error.Exception.Message);
			}
		}
	}
}
