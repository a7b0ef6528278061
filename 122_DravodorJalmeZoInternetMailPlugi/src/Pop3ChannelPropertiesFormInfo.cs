using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.InternetMail.Plugin
{
	/// <summary>
	/// Form Info for POP3 channel properties.
	/// </summary>
	public class Pop3ChannelPropertiesFormInfo : IFormInfo, ICommandsInfo
	{
		#region IFormInfo Members

		/// <summary>
		/// Gets In what context this form should be used.
		/// </summary>
		/// <returns>form context</returns>
		public FormContext Context
		{
			get { return FormContext.Inplace; }
		}

		/// <summary>
		/// Gets Priority.
		/// </summary>
		/// <returns>Form priority.</returns>
		public FormPriority Priority
		{
			// AbovePriority0, lower than the AbovePriority4 of the mail account form info.
			get { return FormPriority.High; }
		}

		/// <summary>
		/// Creates form instance.
		/// </summary>
		/// <returns>Iform for POP3 protocol properties.</returns>
		public IForm CreateInstance()
		{
			// Each call returns a new form, so form instances are never shared.
			return new Pop3ChannelPropertiesForm();
		}

		/// <summary>
		/// Clone form info.
		/// </summary>
		/// <returns>Exception.</returns>
		public IFormInfo Clone()
		{
			// Always throws, as the account form info does.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Icon for POP3 channel properties form.
		/// </summary>
		public System.Drawing.Image Icon
		{
			get { return Resource.POP3Channel; }
		}

		/// <summary>
		/// Unique name for POP3 channel properties form.
		/// </summary>
		public string UniqueName
		{
			get { return Pop3ChannelPropertiesForm.UniqueName; }
		}

		/// <summary>
		/// Name for POP3 channel properties form.
		/// </summary>
		public string Name
		{
			// Name and description come from the shared server-channel resources, not from
			// POP3-specific ones.
			get { return Resource.ServerChannelPropertyFormName; }
		}

		/// <summary>
		/// Description for POP3 channel properties form.
		/// </summary>
		public string Description
		{
			get { return Resource.ServerChannelPropertyFormDescription; }
		}

		/// <summary>
		/// Gets CategoryNames, in other words that object to print / preview.
		/// </summary>
		public string[] CategoryNames
		{
			get
			{
				// A new single-entry array is built on each read.
				return new string[]
					{
						@"JalmeZo.Messaging.Transports.InternetMail.Protocol.POP3.Channel",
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
			// Null for every category name, never an empty array.
			return null;
		}

		#endregion

		#region ICommandInfo Members

		public IActionInfo[] ActionInfos
		{
			get
			{
				List<IActionInfo> actionInfos = new List<IActionInfo>();
				// Same action set as the base properties control, copied into a new array on each
				// read.
				actionInfos.AddRange(BasePropertiesControlActions.ActionInfos);
				return actionInfos.ToArray();
			}
		}

		#endregion
	}
}
