namespace Dravodor.JalmeZo.DepartmentImporter.Plugin.Wizard
{
	using System;
	using System.Collections.Generic;
	using System.Text.RegularExpressions;
	using Dravodor.GalviNor.Provider;
	using Dravodor.JalmeZo.ObjectModel.Data;
	using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
	using Dravodor.JalmeZo.VelveLin;
	using Dravodor.JalmeZo.DepartmentImporter.Plugin.Wizard.Pages;
	using MSEXCEL;

	/// <summary>
	/// The staff list import wizard, which no part held; written from its callers (the command extension and the pages): the
	/// workbook file, its sheets, the root department and the default template, then the departments are created and the
	/// finish page may start over from the file.
	/// </summary>
	public class Wizard : Dravodor.FUIS.Wizard.Master
	{
		private readonly IJalmeZoSession _Session;
		private InterfaceHolder<IAccountManager> _AccountManagerHolder;
		private InterfaceHolder<IAccountManager2> _AccountManager2Holder;
		private Application _Excel;
		private Workbook _WorkBook;

		public Wizard(IJalmeZoSession session)
		{
			_Session = session;
			Title = Resource.Name;
			SideBarImage = Resource.image_SideBanner;
			SetSequence(new SelectFile(), new SelectSheet(), new SelectRoot(), new ProgressPage(), new FinishPage());
		}

		public IJalmeZoSession Session
		{
			get { return _Session; }
		}

		/// <summary>The department the imported ones are created under.</summary>
		public DS.OID RootDepartment { get; set; }

		/// <summary>The template of the departments whose row names none.</summary>
		public DS.OID DepartmentTemplate { get; set; }

		/// <summary>Whether each created department gets its GalviNor address prefix.</summary>
		public bool CreatePrefix { get; set; }

		/// <summary>The GalviNor transport's account manager; null where the module does not answer.</summary>
		public IAccountManager AccountManager
		{
			get
			{
				if (_AccountManagerHolder == null)
					_AccountManagerHolder = new InterfaceHolder<IAccountManager>(_Session, Dravodor.JalmeZo.VelveLin.FMSchema.ExternalModule.Name, typeof(IAccountManager).FullName);
				return _AccountManagerHolder.TryGetInterface();
			}
		}

		/// <summary>The GalviNor transport's address prefix manager; null where the module does not answer.</summary>
		public IAccountManager2 AccountManager2
		{
			get
			{
				if (_AccountManager2Holder == null)
					_AccountManager2Holder = new InterfaceHolder<IAccountManager2>(_Session, Dravodor.JalmeZo.VelveLin.FMSchema.ExternalModule.Name, typeof(IAccountManager2).FullName);
				return _AccountManager2Holder.TryGetInterface();
			}
		}

		/// <summary>The workbook file chosen on the file page.</summary>
		public string FileName { get; private set; }

		/// <summary>The workbook opened from FileName.</summary>
		public Workbook WorkBook
		{
			get { return _WorkBook; }
		}

		/// <summary>The names of the sheets to import, in the workbook's order.</summary>
		public string[] SheetNames { get; set; }

		/// <summary>Opens the workbook file, in place of one opened before.</summary>
		public void OpenWorkBook(string fileName)
		{
			_CloseWorkBook();
			if (_Excel == null)
				_Excel = new Application();
			_WorkBook = _Excel.Workbooks.Open(fileName);
			FileName = fileName;
		}

		/// <summary>
		/// The departments the chosen sheets list, in their order: a row whose first cell holds a code (numbers between dots,
		/// 00.00.0.01.00.00) and the next one a name; other rows (headings, blanks) are passed over. The row whose code has no
		/// part but zeros is the main department, which the rows after it are placed under.
		/// </summary>
		internal DepartmentInfo[] ReadDepartments()
		{
			var departments = new List<DepartmentInfo>();
			foreach (string sheetName in SheetNames)
			{
				var values = ((Worksheet)_WorkBook.Sheets[sheetName]).UsedRange.Value2 as object[,];
				if (values == null || values.GetLength(1) < 2)
					continue;

				int firstColumn = values.GetLowerBound(1);
				for (int row = values.GetLowerBound(0); row <= values.GetUpperBound(0); row++)
				{
					string code = Convert.ToString(values[row, firstColumn]).Trim();
					string name = Convert.ToString(values[row, firstColumn + 1]).Trim();
					if (name.Length == 0 || !_Code.IsMatch(code))
						continue;

					var department = new DepartmentInfo();
					department.Code = code;
					department.Name = name;
					department.MainDepartment = department.GetCodeParts().Length == 0;
					departments.Add(department);
				}
			}
			return departments.ToArray();
		}

		private static readonly Regex _Code = new Regex(@"^\d+(\.\d+)*$");

		private void _CloseWorkBook()
		{
			if (_WorkBook != null)
			{
				_WorkBook.Close(false);
				_WorkBook = null;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_CloseWorkBook();
				if (_Excel != null)
				{
					_Excel.Quit();
					_Excel = null;
				}
				if (_AccountManagerHolder != null)
					_AccountManagerHolder.Dispose();
				if (_AccountManager2Holder != null)
					_AccountManager2Holder.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
