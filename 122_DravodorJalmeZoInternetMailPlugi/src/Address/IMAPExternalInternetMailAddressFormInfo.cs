/*
 * Describes the inplace form for an external IMAP mail address by returning fixed metadata and
 * creating the form on request. Context, priority, category and text come from constants or
 * resource strings. The unique name is taken from the form class so both report the same
 * identifier. The command actions are copied from BasePropertiesControlActions.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.InternetMail.Plugin.Address
{
	/// <summary>
	/// Hidden form info for the <see cref="IMAPExternalInternetMailAddressForm"/>.
	/// </summary>
	[ToolboxItem(false)]
	[Browsable(false)]
	public class IMAPExternalInternetMailAddressFormInfo : IFormInfo,
		Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.IExtensionContextInfo,
		Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ICommandsInfo
	{
		#region IFormInfo implementation

		#region Copy<

		/// <see cref="Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.IExtensionContextInfo.Context"/>
		public FormContext Context
		{
			get { return FormContext.Inplace; }
		}

		/// <see cref="Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.IExtensionContextInfo.Priority"/>
		public FormPriority Priority
		{
			get { return FormPriority.Normal; }
		}

		/// <see cref="Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.IExtensionContextInfo.CreateInstance"/>
		public IForm CreateInstance()
		{
			// Each call builds a new form, while this info object itself is never copied.
			return new IMAPExternalInternetMailAddressForm();
		}

		/// <see cref="IFormInfo.Clone()"/>
		public IFormInfo Clone()
		{
			// Code that holds this info must share the one instance, since asking for a copy
			// throws NotSupportedException.
			throw new System.NotSupportedException(); // this is a singleton all the time and never cloned into a new object
		}

		#endregion

		/// <see cref="Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfo.Icon"/>
		public Image Icon
		{
			get { return Resources.image_ExternalEmail; }
		}

		/// <see cref="Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfo.UniqueName"/>
		public string UniqueName
		{
			// Reading the form's static name keeps the info and the form under one identifier.
			get { return IMAPExternalInternetMailAddressForm.UniqueName; }
		}

		/// <see cref="Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfo.Name"/>
		public string Name
		{
			get { return Resources.ExternalInternetMailAddressFormName; }
		}

		/// <see cref="Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfo.Description"/>
		public string Description
		{
			get { return Resources.ExternalInternetMailAddressFormDesc; }
		}

		#endregion

		#region Category names

		public string[] CategoryNames
		{
			// A new one-element array is built on every read, so a caller that changes it does not
			// affect later reads.
			get { return new string[] { "JalmeZo.Messaging.Transports.InternetMail.Address.ExternalIMAPAccount" }; }
		}

		public string[] GetCategoryAttributeNames( string categoryName )
		{
			// Returns null, not an empty array, for every category name, so callers must handle
			// null.
			return null;
		}

		#endregion

		#region ICommandsInfo implementation

		/// <see cref="Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ICommandsInfo.ActionInfos"/>.
		public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos
		{
			get
			{
				List<Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo> actionInfos =
					new List<ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo>();
				// Copying into a new list and array gives each caller its own array, so the shared
				// base action array is not handed out directly.
				actionInfos.AddRange( BasePropertiesControlActions.ActionInfos );
				return actionInfos.ToArray();
			}
		}

		#endregion
	}
}
