namespace Dravodor.JalmeZo.ObjectModel.Properties
{
	using System.Reflection;

	// Strongly typed resources of this assembly (images and texts that the views share), read from
	// Dravodor.JalmeZo.ObjectModel.Properties.Resources.resources.
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"),
	 System.Diagnostics.DebuggerNonUserCodeAttribute(),
	 System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal class Resources
	{
		private static System.Resources.ResourceManager resourceMan;

		private static System.Globalization.CultureInfo resourceCulture;

		internal Resources()
		{
		}

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if ((resourceMan == null))
				{
					resourceMan = new System.Resources.ResourceManager("Dravodor.JalmeZo.ObjectModel.Properties.Resources", typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static System.Globalization.CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Access rights.
		/// </summary>
		internal static string ACLManagmentMessageBoxCaption
		{
			get
			{
				return ResourceManager.GetString("ACLManagmentMessageBoxCaption", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Persons who act on behalf of this one.
		/// </summary>
		internal static string ActingActorsDescription
		{
			get
			{
				return ResourceManager.GetString("ActingActorsDescription", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Acting persons.
		/// </summary>
		internal static string ActingActorsFormName
		{
			get
			{
				return ResourceManager.GetString("ActingActorsFormName", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Activate administrator.
		/// </summary>
		internal static string ActivateAdministrator
		{
			get
			{
				return ResourceManager.GetString("ActivateAdministrator", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Activate the administrator rights for this session?.
		/// </summary>
		internal static string ActivateAdministratorMessage
		{
			get
			{
				return ResourceManager.GetString("ActivateAdministratorMessage", resourceCulture);
			}
		}

		internal static System.Drawing.Bitmap add21
		{
			get
			{
				return ((System.Drawing.Bitmap)(ResourceManager.GetObject("add21", resourceCulture)));
			}
		}

		internal static System.Drawing.Bitmap ArrowDown_16x16
		{
			get
			{
				return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ArrowDown_16x16", resourceCulture)));
			}
		}

		internal static System.Drawing.Bitmap ArrowLeft_16x16
		{
			get
			{
				return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ArrowLeft_16x16", resourceCulture)));
			}
		}

		internal static System.Drawing.Bitmap ArrowRight_16x16
		{
			get
			{
				return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ArrowRight_16x16", resourceCulture)));
			}
		}

		internal static System.Drawing.Bitmap ArrowUp_16x16
		{
			get
			{
				return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ArrowUp_16x16", resourceCulture)));
			}
		}

		internal static System.Drawing.Bitmap businessmen
		{
			get
			{
				return ((System.Drawing.Bitmap)(ResourceManager.GetObject("businessmen", resourceCulture)));
			}
		}

		/// <summary>
		///   Looks up a localized string similar to The group "All" cannot be removed from a user..
		/// </summary>
		internal static string CannotRemoveGroupALLFromUser
		{
			get
			{
				return ResourceManager.GetString("CannotRemoveGroupALLFromUser", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to The client localization could not be applied..
		/// </summary>
		internal static string ClientLocalizationText
		{
			get
			{
				return ResourceManager.GetString("ClientLocalizationText", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Contacts.
		/// </summary>
		internal static string Contacts
		{
			get
			{
				return ResourceManager.GetString("Contacts", resourceCulture);
			}
		}

		internal static System.Drawing.Bitmap CopyHS
		{
			get
			{
				return ((System.Drawing.Bitmap)(ResourceManager.GetObject("CopyHS", resourceCulture)));
			}
		}

		internal static System.Drawing.Bitmap delete2
		{
			get
			{
				return ((System.Drawing.Bitmap)(ResourceManager.GetObject("delete2", resourceCulture)));
			}
		}

		internal static System.Drawing.Bitmap delete21
		{
			get
			{
				return ((System.Drawing.Bitmap)(ResourceManager.GetObject("delete21", resourceCulture)));
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Delete the selected objects?.
		/// </summary>
		internal static string DeleteConfirmation
		{
			get
			{
				return ResourceManager.GetString("DeleteConfirmation", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to The business logic module is not started: departments cannot be created..
		/// </summary>
		internal static string DepartmentManagementBusinessLogicNotStartedCreationNotAllowed
		{
			get
			{
				return ResourceManager.GetString("DepartmentManagementBusinessLogicNotStartedCreationNotAllowed", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to The business logic module is not started: departments cannot be deleted..
		/// </summary>
		internal static string DepartmentManagementBusinessLogicNotStartedDeletionNotAllowed
		{
			get
			{
				return ResourceManager.GetString("DepartmentManagementBusinessLogicNotStartedDeletionNotAllowed", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to The department name must be specified..
		/// </summary>
		internal static string DepartmentManagementNameMustSpecified
		{
			get
			{
				return ResourceManager.GetString("DepartmentManagementNameMustSpecified", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to New department.
		/// </summary>
		internal static string DepartmentPropertyControlCreation
		{
			get
			{
				return ResourceManager.GetString("DepartmentPropertyControlCreation", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Department "{0}".
		/// </summary>
		internal static string DepartmentPropertyControlMessageBoxText
		{
			get
			{
				return ResourceManager.GetString("DepartmentPropertyControlMessageBoxText", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to The business logic module is not started..
		/// </summary>
		internal static string DepartmentRoleManagementBusinessLogicNotStarted
		{
			get
			{
				return ResourceManager.GetString("DepartmentRoleManagementBusinessLogicNotStarted", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Department role.
		/// </summary>
		internal static string DepartmentRoleManagementMessageBoxText
		{
			get
			{
				return ResourceManager.GetString("DepartmentRoleManagementMessageBoxText", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to The role could not be saved..
		/// </summary>
		internal static string DepartmentRoleManagementSaveError
		{
			get
			{
				return ResourceManager.GetString("DepartmentRoleManagementSaveError", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to The role template must be specified..
		/// </summary>
		internal static string DepartmentRoleManagementTemplateMustSpecified
		{
			get
			{
				return ResourceManager.GetString("DepartmentRoleManagementTemplateMustSpecified", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Department saving error.
		/// </summary>
		internal static string DepartmentSaveErrorMsgBoxCaption
		{
			get
			{
				return ResourceManager.GetString("DepartmentSaveErrorMsgBoxCaption", resourceCulture);
			}
		}

		internal static System.Drawing.Bitmap document_gear
		{
			get
			{
				return ((System.Drawing.Bitmap)(ResourceManager.GetObject("document_gear", resourceCulture)));
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Done..
		/// </summary>
		internal static string Done
		{
			get
			{
				return ResourceManager.GetString("Done", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Department:.
		/// </summary>
		internal static string EmployeeManagementChooseDepartmentDialogLabel
		{
			get
			{
				return ResourceManager.GetString("EmployeeManagementChooseDepartmentDialogLabel", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Choose department.
		/// </summary>
		internal static string EmployeeManagementChooseDepartmentDialogTitle
		{
			get
			{
				return ResourceManager.GetString("EmployeeManagementChooseDepartmentDialogTitle", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to The position "{0}" does not exist. Create it?.
		/// </summary>
		internal static string EmployeeManagementCreatePositionQuestion
		{
			get
			{
				return ResourceManager.GetString("EmployeeManagementCreatePositionQuestion", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to The department must be specified..
		/// </summary>
		internal static string EmployeeManagementDepartmentMustSpecified
		{
			get
			{
				return ResourceManager.GetString("EmployeeManagementDepartmentMustSpecified", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Employee properties.
		/// </summary>
		internal static string EmployeeManagementEmployeePropertiesCaption
		{
			get
			{
				return ResourceManager.GetString("EmployeeManagementEmployeePropertiesCaption", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Employees.
		/// </summary>
		internal static string EmployeeManagementMessageBoxCaption
		{
			get
			{
				return ResourceManager.GetString("EmployeeManagementMessageBoxCaption", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to The business logic module is not started..
		/// </summary>
		internal static string EmployeeRoleManagementBusinessLogicNotStarted
		{
			get
			{
				return ResourceManager.GetString("EmployeeRoleManagementBusinessLogicNotStarted", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Common and department folders.
		/// </summary>
		internal static string EmployeeRoleManagementCommonAndDepartmentFolders
		{
			get
			{
				return ResourceManager.GetString("EmployeeRoleManagementCommonAndDepartmentFolders", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Error while updating: {0}.
		/// </summary>
		internal static string EmployeeRoleManagementErrorWhileUpdating
		{
			get
			{
				return ResourceManager.GetString("EmployeeRoleManagementErrorWhileUpdating", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Employee roles.
		/// </summary>
		internal static string EmployeeRoleManagementMessageBoxCaption
		{
			get
			{
				return ResourceManager.GetString("EmployeeRoleManagementMessageBoxCaption", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Employee role.
		/// </summary>
		internal static string EmployeeRoleManagementPropertiesControl
		{
			get
			{
				return ResourceManager.GetString("EmployeeRoleManagementPropertiesControl", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to The role could not be saved..
		/// </summary>
		internal static string EmployeeRoleManagementSaveError
		{
			get
			{
				return ResourceManager.GetString("EmployeeRoleManagementSaveError", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to The role template must be specified..
		/// </summary>
		internal static string EmployeeRoleManagementTemplateMustSpecified
		{
			get
			{
				return ResourceManager.GetString("EmployeeRoleManagementTemplateMustSpecified", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to The employees could not be updated..
		/// </summary>
		internal static string EmployeeRoleManagementUnableToUpdate
		{
			get
			{
				return ResourceManager.GetString("EmployeeRoleManagementUnableToUpdate", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Update.
		/// </summary>
		internal static string EmployeeRoleManagementUpdate
		{
			get
			{
				return ResourceManager.GetString("EmployeeRoleManagementUpdate", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Update the employees that hold this role.
		/// </summary>
		internal static string EmployeeRoleManagementUpdateDescription
		{
			get
			{
				return ResourceManager.GetString("EmployeeRoleManagementUpdateDescription", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to The external module "{0}" is not connected..
		/// </summary>
		internal static string ExternalModuleNotConnected
		{
			get
			{
				return ResourceManager.GetString("ExternalModuleNotConnected", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to The external module "{0}" does not support this operation..
		/// </summary>
		internal static string ExternalModuleNotSupportOperation
		{
			get
			{
				return ResourceManager.GetString("ExternalModuleNotSupportOperation", resourceCulture);
			}
		}

		internal static System.Drawing.Bitmap FieldSettings
		{
			get
			{
				return ((System.Drawing.Bitmap)(ResourceManager.GetObject("FieldSettings", resourceCulture)));
			}
		}

		internal static System.Drawing.Bitmap fileprint
		{
			get
			{
				return ((System.Drawing.Bitmap)(ResourceManager.GetObject("fileprint", resourceCulture)));
			}
		}

		internal static System.Drawing.Bitmap Filter_Small_16x16
		{
			get
			{
				return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Filter_Small_16x16", resourceCulture)));
			}
		}

		internal static System.Drawing.Bitmap folder_into_16x16
		{
			get
			{
				return ((System.Drawing.Bitmap)(ResourceManager.GetObject("folder_into_16x16", resourceCulture)));
			}
		}

		/// <summary>
		///   Looks up a localized string similar to All.
		/// </summary>
		internal static string GroupALLName
		{
			get
			{
				return ResourceManager.GetString("GroupALLName", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Delete the group "{0}"?.
		/// </summary>
		internal static string GroupManagementGroupDeleteConfirmation
		{
			get
			{
				return ResourceManager.GetString("GroupManagementGroupDeleteConfirmation", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to The group name must be specified..
		/// </summary>
		internal static string GroupManagementGroupNameMustSpecified
		{
			get
			{
				return ResourceManager.GetString("GroupManagementGroupNameMustSpecified", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Group "{0}" properties.
		/// </summary>
		internal static string GroupManagementGroupPropertiesCaption
		{
			get
			{
				return ResourceManager.GetString("GroupManagementGroupPropertiesCaption", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Groups.
		/// </summary>
		internal static string GroupManagementMessageBoxCaption
		{
			get
			{
				return ResourceManager.GetString("GroupManagementMessageBoxCaption", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to New group.
		/// </summary>
		internal static string GroupManagementNewGroupCreation
		{
			get
			{
				return ResourceManager.GetString("GroupManagementNewGroupCreation", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Save the changes to the group "{0}"?.
		/// </summary>
		internal static string GroupManagementSaveChangesQuestion
		{
			get
			{
				return ResourceManager.GetString("GroupManagementSaveChangesQuestion", resourceCulture);
			}
		}

		internal static System.Drawing.Bitmap hdd
		{
			get
			{
				return ((System.Drawing.Bitmap)(ResourceManager.GetObject("hdd", resourceCulture)));
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Person.
		/// </summary>
		internal static string Human
		{
			get
			{
				return ResourceManager.GetString("Human", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Persons.
		/// </summary>
		internal static string HumanManagementMessageBoxCaption
		{
			get
			{
				return ResourceManager.GetString("HumanManagementMessageBoxCaption", resourceCulture);
			}
		}

		internal static System.Drawing.Bitmap icon_Help
		{
			get
			{
				return ((System.Drawing.Bitmap)(ResourceManager.GetObject("icon_Help", resourceCulture)));
			}
		}

		internal static System.Drawing.Icon IconAddingAttributesForm
		{
			get
			{
				return ((System.Drawing.Icon)(ResourceManager.GetObject("IconAddingAttributesForm", resourceCulture)));
			}
		}

		internal static System.Drawing.Icon IconDepartmentFolders
		{
			get
			{
				return ((System.Drawing.Icon)(ResourceManager.GetObject("IconDepartmentFolders", resourceCulture)));
			}
		}

		internal static System.Drawing.Icon IconEmployee
		{
			get
			{
				return ((System.Drawing.Icon)(ResourceManager.GetObject("IconEmployee", resourceCulture)));
			}
		}

		internal static System.Drawing.Icon IconHuman
		{
			get
			{
				return ((System.Drawing.Icon)(ResourceManager.GetObject("IconHuman", resourceCulture)));
			}
		}

		internal static System.Drawing.Icon IconHumanContacts
		{
			get
			{
				return ((System.Drawing.Icon)(ResourceManager.GetObject("IconHumanContacts", resourceCulture)));
			}
		}

		internal static System.Drawing.Icon IconSearchForDocument
		{
			get
			{
				return ((System.Drawing.Icon)(ResourceManager.GetObject("IconSearchForDocument", resourceCulture)));
			}
		}

		internal static System.Drawing.Icon IconShareDocuments
		{
			get
			{
				return ((System.Drawing.Icon)(ResourceManager.GetObject("IconShareDocuments", resourceCulture)));
			}
		}

		internal static System.Drawing.Icon IconUser
		{
			get
			{
				return ((System.Drawing.Icon)(ResourceManager.GetObject("IconUser", resourceCulture)));
			}
		}

		internal static System.Drawing.Icon IconUsers
		{
			get
			{
				return ((System.Drawing.Icon)(ResourceManager.GetObject("IconUsers", resourceCulture)));
			}
		}

		internal static System.Drawing.Bitmap image_Language
		{
			get
			{
				return ((System.Drawing.Bitmap)(ResourceManager.GetObject("image_Language", resourceCulture)));
			}
		}

		internal static System.Drawing.Bitmap image_Magic
		{
			get
			{
				return ((System.Drawing.Bitmap)(ResourceManager.GetObject("image_Magic", resourceCulture)));
			}
		}

		internal static System.Drawing.Bitmap image_Routes
		{
			get
			{
				return ((System.Drawing.Bitmap)(ResourceManager.GetObject("image_Routes", resourceCulture)));
			}
		}

		internal static System.Drawing.Bitmap ImageAccept
		{
			get
			{
				return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ImageAccept", resourceCulture)));
			}
		}

		internal static System.Drawing.Bitmap ImageChooseNewPhoto
		{
			get
			{
				return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ImageChooseNewPhoto", resourceCulture)));
			}
		}

		internal static System.Drawing.Bitmap ImageCloseForm
		{
			get
			{
				return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ImageCloseForm", resourceCulture)));
			}
		}

		internal static System.Drawing.Bitmap ImageCreateNew
		{
			get
			{
				return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ImageCreateNew", resourceCulture)));
			}
		}

		internal static System.Drawing.Bitmap ImageDelete
		{
			get
			{
				return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ImageDelete", resourceCulture)));
			}
		}

		internal static System.Drawing.Bitmap ImageDeleteAllAssemblies
		{
			get
			{
				return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ImageDeleteAllAssemblies", resourceCulture)));
			}
		}

		internal static System.Drawing.Bitmap ImageFileOpen
		{
			get
			{
				return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ImageFileOpen", resourceCulture)));
			}
		}

		internal static System.Drawing.Bitmap ImageLeftSideAssemblyManager
		{
			get
			{
				return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ImageLeftSideAssemblyManager", resourceCulture)));
			}
		}

		internal static System.Drawing.Bitmap ImageRefresh2
		{
			get
			{
				return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ImageRefresh2", resourceCulture)));
			}
		}

		internal static System.Drawing.Bitmap ImageRemoveRef
		{
			get
			{
				return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ImageRemoveRef", resourceCulture)));
			}
		}

		internal static System.Drawing.Bitmap ImageRouteWizardLogo
		{
			get
			{
				return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ImageRouteWizardLogo", resourceCulture)));
			}
		}

		internal static System.Drawing.Bitmap ImageSave
		{
			get
			{
				return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ImageSave", resourceCulture)));
			}
		}

		internal static System.Drawing.Bitmap ImageSaveAndClose
		{
			get
			{
				return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ImageSaveAndClose", resourceCulture)));
			}
		}

		internal static System.Drawing.Bitmap ImageSavePhotoToFile
		{
			get
			{
				return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ImageSavePhotoToFile", resourceCulture)));
			}
		}

		internal static System.Drawing.Bitmap ImageSetupObjectACL
		{
			get
			{
				return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ImageSetupObjectACL", resourceCulture)));
			}
		}

		internal static System.Drawing.Bitmap ImageUpdate
		{
			get
			{
				return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ImageUpdate", resourceCulture)));
			}
		}

		internal static System.Drawing.Bitmap Info
		{
			get
			{
				return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Info", resourceCulture)));
			}
		}

		internal static System.Drawing.Bitmap Information
		{
			get
			{
				return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Information", resourceCulture)));
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Information.
		/// </summary>
		internal static string MsgBoxCaption
		{
			get
			{
				return ResourceManager.GetString("MsgBoxCaption", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Only administrators can change the department settings..
		/// </summary>
		internal static string MsgOnlyAdminsCanChangeDepSettings
		{
			get
			{
				return ResourceManager.GetString("MsgOnlyAdminsCanChangeDepSettings", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Only administrators can change the user settings..
		/// </summary>
		internal static string MsgOnlyAdminsCanChangeUserSettings
		{
			get
			{
				return ResourceManager.GetString("MsgOnlyAdminsCanChangeUserSettings", resourceCulture);
			}
		}

		internal static System.Drawing.Bitmap navigate_down18x18
		{
			get
			{
				return ((System.Drawing.Bitmap)(ResourceManager.GetObject("navigate_down18x18", resourceCulture)));
			}
		}

		internal static System.Drawing.Bitmap navigate_up18x18
		{
			get
			{
				return ((System.Drawing.Bitmap)(ResourceManager.GetObject("navigate_up18x18", resourceCulture)));
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Numerators of the department.
		/// </summary>
		internal static string NumeratorsFormDescription
		{
			get
			{
				return ResourceManager.GetString("NumeratorsFormDescription", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Numerators.
		/// </summary>
		internal static string NumeratorsFormName
		{
			get
			{
				return ResourceManager.GetString("NumeratorsFormName", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to The object "{0}" is locked by the user "{1}"..
		/// </summary>
		internal static string ObjectLockedByUser
		{
			get
			{
				return ResourceManager.GetString("ObjectLockedByUser", resourceCulture);
			}
		}

		internal static System.Drawing.Bitmap print
		{
			get
			{
				return ((System.Drawing.Bitmap)(ResourceManager.GetObject("print", resourceCulture)));
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Print report.
		/// </summary>
		internal static string PrintReport
		{
			get
			{
				return ResourceManager.GetString("PrintReport", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Priority number settings.
		/// </summary>
		internal static string PriorityNumberFormDescription
		{
			get
			{
				return ResourceManager.GetString("PriorityNumberFormDescription", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Priority number.
		/// </summary>
		internal static string PriorityNumberFormName
		{
			get
			{
				return ResourceManager.GetString("PriorityNumberFormName", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Priority numbers of the numerator.
		/// </summary>
		internal static string PriorityNumbersDescription
		{
			get
			{
				return ResourceManager.GetString("PriorityNumbersDescription", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Priority numbers.
		/// </summary>
		internal static string PriorityNumbersFormName
		{
			get
			{
				return ResourceManager.GetString("PriorityNumbersFormName", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Please wait....
		/// </summary>
		internal static string ProgressString
		{
			get
			{
				return ResourceManager.GetString("ProgressString", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Read.
		/// </summary>
		internal static string Read
		{
			get
			{
				return ResourceManager.GetString("Read", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Read and write.
		/// </summary>
		internal static string ReadAndWrite
		{
			get
			{
				return ResourceManager.GetString("ReadAndWrite", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Remove.
		/// </summary>
		internal static string Remove
		{
			get
			{
				return ResourceManager.GetString("Remove", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Role saving error.
		/// </summary>
		internal static string RoleSavingError
		{
			get
			{
				return ResourceManager.GetString("RoleSavingError", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Save the changes?.
		/// </summary>
		internal static string SaveChangesQuestion
		{
			get
			{
				return ResourceManager.GetString("SaveChangesQuestion", resourceCulture);
			}
		}

		internal static System.Drawing.Bitmap script_48x48
		{
			get
			{
				return ((System.Drawing.Bitmap)(ResourceManager.GetObject("script_48x48", resourceCulture)));
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Select a department before selecting a template..
		/// </summary>
		internal static string SelectDepartentBeforeSelectTemplate
		{
			get
			{
				return ResourceManager.GetString("SelectDepartentBeforeSelectTemplate", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to This object cannot be selected..
		/// </summary>
		internal static string SelectionHelperCannotSelectThisObject
		{
			get
			{
				return ResourceManager.GetString("SelectionHelperCannotSelectThisObject", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Selection.
		/// </summary>
		internal static string SelectionHelperMsgBoxCaptiom
		{
			get
			{
				return ResourceManager.GetString("SelectionHelperMsgBoxCaptiom", resourceCulture);
			}
		}

		internal static System.Drawing.Bitmap shield_red
		{
			get
			{
				return ((System.Drawing.Bitmap)(ResourceManager.GetObject("shield_red", resourceCulture)));
			}
		}

		internal static System.Drawing.Bitmap SideBarImage
		{
			get
			{
				return ((System.Drawing.Bitmap)(ResourceManager.GetObject("SideBarImage", resourceCulture)));
			}
		}

		internal static System.Drawing.Bitmap splash_admin
		{
			get
			{
				return ((System.Drawing.Bitmap)(ResourceManager.GetObject("splash_admin", resourceCulture)));
			}
		}

		internal static System.Drawing.Bitmap splash_admin_raltevan
		{
			get
			{
				return ((System.Drawing.Bitmap)(ResourceManager.GetObject("splash_admin_raltevan", resourceCulture)));
			}
		}

		internal static System.Drawing.Bitmap splash_client
		{
			get
			{
				return ((System.Drawing.Bitmap)(ResourceManager.GetObject("splash_client", resourceCulture)));
			}
		}

		/// <summary>
		///   Looks up a localized string similar to No templates found..
		/// </summary>
		internal static string TtemplatesNotFound
		{
			get
			{
				return ResourceManager.GetString("TtemplatesNotFound", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to (unspecified).
		/// </summary>
		internal static string Unspecified
		{
			get
			{
				return ResourceManager.GetString("Unspecified", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Update department.
		/// </summary>
		internal static string UpdateDepartment
		{
			get
			{
				return ResourceManager.GetString("UpdateDepartment", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Update the departments created from this template?.
		/// </summary>
		internal static string UpdateDepartmentForTemplate
		{
			get
			{
				return ResourceManager.GetString("UpdateDepartmentForTemplate", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to (not specified).
		/// </summary>
		internal static string UserManagmentEntryPointNotSpecified
		{
			get
			{
				return ResourceManager.GetString("UserManagmentEntryPointNotSpecified", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Users.
		/// </summary>
		internal static string UserManagmentMessageBoxCaption
		{
			get
			{
				return ResourceManager.GetString("UserManagmentMessageBoxCaption", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to New user.
		/// </summary>
		internal static string UserManagmentNewUserCreation
		{
			get
			{
				return ResourceManager.GetString("UserManagmentNewUserCreation", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Save the changes to the user "{0}"?.
		/// </summary>
		internal static string UserManagmentSaveChangesQuestion
		{
			get
			{
				return ResourceManager.GetString("UserManagmentSaveChangesQuestion", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to (not specified).
		/// </summary>
		internal static string UserManagmentSystemFolderNotSpecified
		{
			get
			{
				return ResourceManager.GetString("UserManagmentSystemFolderNotSpecified", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to User "{0}" properties.
		/// </summary>
		internal static string UserManagmentUserPropertiesCaption
		{
			get
			{
				return ResourceManager.GetString("UserManagmentUserPropertiesCaption", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to You must enter the password..
		/// </summary>
		internal static string UserManagmentYouMustEnterPassword
		{
			get
			{
				return ResourceManager.GetString("UserManagmentYouMustEnterPassword", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to You must enter the user display name..
		/// </summary>
		internal static string UserManagmentYouMustEnterUserDisplayName
		{
			get
			{
				return ResourceManager.GetString("UserManagmentYouMustEnterUserDisplayName", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to You must enter the user login..
		/// </summary>
		internal static string UserManagmentYouMustEnterUserLogin
		{
			get
			{
				return ResourceManager.GetString("UserManagmentYouMustEnterUserLogin", resourceCulture);
			}
		}

		internal static System.Drawing.Bitmap warning
		{
			get
			{
				return ((System.Drawing.Bitmap)(ResourceManager.GetObject("warning", resourceCulture)));
			}
		}

		/// <summary>
		///   Looks up a localized string similar to (without name).
		/// </summary>
		internal static string WithoutName
		{
			get
			{
				return ResourceManager.GetString("WithoutName", resourceCulture);
			}
		}
	}
}
