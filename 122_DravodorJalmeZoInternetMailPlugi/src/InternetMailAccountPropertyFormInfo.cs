using System;
using System.Collections.Generic;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;

namespace Dravodor.JalmeZo.InternetMail.Plugin
{
	/// <summary>
	/// Form information for Internet mail account.
	/// </summary>
	class InternetMailAccountPropertyFormInfo : IFormInfoOverride, IFormInfo, ICommandsInfo, IFormInfoOnlineHelp, IFormInfoUserGroup
	{
		#region IFormInfoOverride Members

		/// <summary>
		/// Gets in which context this form should be used.
		/// </summary>
		/// <returns>Form context <see cref="Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormContext">FormContext</see>.</returns>
		public FormContext Context
		{
			get { return FormContext.Inplace; }
		}

		/// <summary>
		/// Gets form priority.
		/// </summary>
		/// <returns>Form priority.</returns>
		public FormPriority Priority
		{
			// Ranked AbovePriority4, higher than the AbovePriority0 used by the POP3 channel form
			// info.
			get { return FormPriority.AboveNormal; } // More than standard
		}

		/// <summary>
		/// Creates instance of internet mail account form.
		/// </summary>
		/// <returns><see cref="Dravodor.JalmeZo.InternetMail.Plugin.InternetMailAccountProperty.InternetMailAccountPropertyForm">Internet e-Mail account form</see>.</returns>
		public IForm CreateInstance()
		{
			return new InternetMailAccountProperty.InternetMailAccountPropertyForm();
		}

		/// <summary>
		/// Clones InternetMailAccountPropertyFormInfo.
		/// </summary>
		/// <returns>Throws exception.</returns>
		public IFormInfo Clone()
		{
			// Cloning is never supported. Any caller that clones form infos gets
			// NotSupportedException here.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Gets Internet mail account form Icon.
		/// </summary>
		public System.Drawing.Image Icon
		{
			get { return Resource.server_mail_download; }
		}

		/// <summary>
		/// Internet mail account form UniqueName.
		/// </summary>
		public string UniqueName
		{
			// Read from the form's static field, so the info and the form always report the same
			// unique name.
			get { return InternetMailAccountProperty.InternetMailAccountPropertyForm.UniqueName; }
		}

		/// <summary>
		/// Internet mail account form name.
		/// </summary>
		public string Name
		{
			get { return Resource.InternetMailAccountPropertyFormName; }
		}

		/// <summary>
		/// Internet mail account form description.
		/// </summary>
		public string Description
		{
			get { return Resource.InternetMailAccountPropertyFormDesc; }
		}

		/// <summary>
		/// Gets CategoryNames, in other words that object to print / preview.
		/// </summary>
		public string[] CategoryNames
		{
			get
			{
				// A new array is built on each read, so a caller that changes it does not affect
				// later reads.
				return new string[]
					{
						@"JalmeZo.Messaging.Transports.InternetMail.Account with InternetMail address",
					};
			}
		}

		/// <summary>
		/// Gets CategoryAttribute Names.
		/// </summary>
		/// <param name="categoryName">Name of category to query for required attribues.</param>
		/// <returns>Category Attribute Names, in other words the subset of attributes this form shales for the object, that printed / previewd.</returns>
		public string[] GetCategoryAttributeNames(string categoryName)
		{
			// Returns null, not an empty array, for every category. Callers must handle null.
			return null;
		}

		/// <summary>
		/// Gets unique names of the forms overridden by this form.
		/// </summary>
		/// <returns>Overridden forms unique names.</returns>
		public string[] OverridenFromsUniqueNames
		{
			get
			{
				// Verbatim string, so the backslashes are literal path separators, not escapes.
				return new string[]
				{
					@"JalmeZo.System.Object.ObjectContainerInplaceForm\JalmeZo.System.Messaging.Object with addresses\E-mail addresses",
				};
			}
		}

		#endregion

		#region IFormInfoOnlineHelp Members

		/// <summary>
		/// Gets URL.
		/// </summary>
		public string URL
		{
			get { return @"0000000452B7A8E9A03B47EA9BBD7835C64EF05A"; }
		}

		#endregion

		#region ICommandInfo Members

		public IActionInfo[] ActionInfos
		{
			get
			{
				List<IActionInfo> actionInfos = new List<IActionInfo>();
				// Offers exactly the standard properties-control actions, copied into a fresh
				// array on each read.
				actionInfos.AddRange(BasePropertiesControlActions.ActionInfos);
				return actionInfos.ToArray();
			}
		}

		#endregion

		#region IFormInfoUserGroup Members

		
		/// <summary>
		/// Gets User groupes, that have access to place this
		/// <see cref="Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.FormInfo">Form Info</see>
		/// into main menu.
		/// </summary>
		public DS.OID[] UserGroups
		{
			// Only the administrators group is listed, so only administrators may place this form
			// into the main menu.
			get { return new DS.OID[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID }; }
		}

		#endregion
	}
}
