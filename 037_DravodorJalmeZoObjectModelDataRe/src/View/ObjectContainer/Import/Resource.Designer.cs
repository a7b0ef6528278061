namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.Import
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[System.Diagnostics.DebuggerNonUserCodeAttribute()]
	internal class Resource
	{
		private static System.Resources.ResourceManager resourceMan;

		private static System.Globalization.CultureInfo resourceCulture;

		internal Resource()
		{
		}

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					System.Resources.ResourceManager temp = new System.Resources.ResourceManager("Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.Import.Resource", typeof(Resource).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static System.Globalization.CultureInfo Culture
		{
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static string CreatedUsersCount
		{
			get { return ResourceManager.GetString("CreatedUsersCount", resourceCulture); }
		}

		internal static string ImportFileName
		{
			get { return ResourceManager.GetString("ImportFileName", resourceCulture); }
		}

		internal static string LogFilesFilter
		{
			get { return ResourceManager.GetString("LogFilesFilter", resourceCulture); }
		}

		internal static string NoDataForImportInThisFile
		{
			get { return ResourceManager.GetString("NoDataForImportInThisFile", resourceCulture); }
		}

		internal static string NoDepartment
		{
			get { return ResourceManager.GetString("NoDepartment", resourceCulture); }
		}

		internal static string NoDepartmentDisplayName
		{
			get { return ResourceManager.GetString("NoDepartmentDisplayName", resourceCulture); }
		}

		internal static string NoDepartmentProperty
		{
			get { return ResourceManager.GetString("NoDepartmentProperty", resourceCulture); }
		}

		internal static string NotCreatedAndNotUpdatedUsers
		{
			get { return ResourceManager.GetString("NotCreatedAndNotUpdatedUsers", resourceCulture); }
		}

		internal static string NotValidInfoException
		{
			get { return ResourceManager.GetString("NotValidInfoException", resourceCulture); }
		}

		internal static string NoUserDepartmentColumn
		{
			get { return ResourceManager.GetString("NoUserDepartmentColumn", resourceCulture); }
		}

		internal static string NoUserLoginColumn
		{
			get { return ResourceManager.GetString("NoUserLoginColumn", resourceCulture); }
		}

		internal static string NoUserNameColumn
		{
			get { return ResourceManager.GetString("NoUserNameColumn", resourceCulture); }
		}

		internal static string NoUserTemplateColumn
		{
			get { return ResourceManager.GetString("NoUserTemplateColumn", resourceCulture); }
		}

		internal static string sConvertationErr
		{
			get { return ResourceManager.GetString("sConvertationErr", resourceCulture); }
		}

		internal static string sCsvLoadErr
		{
			get { return ResourceManager.GetString("sCsvLoadErr", resourceCulture); }
		}

		internal static string sFileLoading
		{
			get { return ResourceManager.GetString("sFileLoading", resourceCulture); }
		}

		internal static string sFileLoading2Srv
		{
			get { return ResourceManager.GetString("sFileLoading2Srv", resourceCulture); }
		}

		internal static string sFileMasks
		{
			get { return ResourceManager.GetString("sFileMasks", resourceCulture); }
		}

		internal static string sFileMasks1
		{
			get { return ResourceManager.GetString("sFileMasks1", resourceCulture); }
		}

		internal static string sImportSelectInvite
		{
			get { return ResourceManager.GetString("sImportSelectInvite", resourceCulture); }
		}

		internal static string sImportSeparatorsLab
		{
			get { return ResourceManager.GetString("sImportSeparatorsLab", resourceCulture); }
		}

		internal static string sProgressTitle
		{
			get { return ResourceManager.GetString("sProgressTitle", resourceCulture); }
		}

		internal static string sWizardTitle
		{
			get { return ResourceManager.GetString("sWizardTitle", resourceCulture); }
		}

		internal static string TemplateFileName
		{
			get { return ResourceManager.GetString("TemplateFileName", resourceCulture); }
		}

		internal static string UpdatedUsersCount
		{
			get { return ResourceManager.GetString("UpdatedUsersCount", resourceCulture); }
		}

		internal static string UserCountWithOutManager
		{
			get { return ResourceManager.GetString("UserCountWithOutManager", resourceCulture); }
		}

		internal static string UserCountWithWrongDepartment
		{
			get { return ResourceManager.GetString("UserCountWithWrongDepartment", resourceCulture); }
		}

		internal static string UserCountWithWrongTemplate
		{
			get { return ResourceManager.GetString("UserCountWithWrongTemplate", resourceCulture); }
		}

		internal static string UserCreated
		{
			get { return ResourceManager.GetString("UserCreated", resourceCulture); }
		}

		internal static string UserTemplate
		{
			get { return ResourceManager.GetString("UserTemplate", resourceCulture); }
		}

		internal static string UserUpdated
		{
			get { return ResourceManager.GetString("UserUpdated", resourceCulture); }
		}

		internal static string WrongCertificateField
		{
			get { return ResourceManager.GetString("WrongCertificateField", resourceCulture); }
		}

		internal static string WrongDepartment
		{
			get { return ResourceManager.GetString("WrongDepartment", resourceCulture); }
		}

		internal static string WrongFewDepartments
		{
			get { return ResourceManager.GetString("WrongFewDepartments", resourceCulture); }
		}

		internal static string WrongUserTemplate
		{
			get { return ResourceManager.GetString("WrongUserTemplate", resourceCulture); }
		}
	}
}
