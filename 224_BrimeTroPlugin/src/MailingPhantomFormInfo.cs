/*
 * Describes the phantom mailing form to the host: the category and attribute it attaches to, a
 * hidden inplace context, a factory that creates MailingPhantomForm, and the actions it
 * contributes. Its unique name is the full type name of MailingPhantomForm, which the form also
 * reports as FormUniqueName, so both sides agree by construction.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace BrimeTro.Plugin
{
	/// <summary>
	/// Описание фантомной формы рассылки
	/// </summary>
	public class MailingPhantomFormInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo
	{
		/// <summary>
		/// Returned both by the form's FormUniqueName and by the explicit
		/// IExtensionContextInfo.UniqueName.
		/// </summary>
		public static readonly string  UniqueName = typeof(MailingPhantomForm).FullName;

		#region Implements IFormInfo

		#region Implements IExtensionInfo

		/// <summary>
		/// A new array with the single category name is returned on each call.
		/// </summary>
		public string [] CategoryNames
		{
			get
			{
				return new[] {"JalmeZo.System.Messaging.Object with Mailing"};
			}
		}

		/// <summary>
		/// The same attribute name is returned whatever category is asked for.
		/// </summary>
		public string[] GetCategoryAttributeNames(string categoryName)
		{
			return new []{"Mailing"};
		}

		#endregion

		public FormContext Context
		{
			get
			{
				// Hidden plus Inplace, matching a form whose Control is null and which lives
				// inside the container.
				return FormContext.Hidden |
					   FormContext.Inplace;
			}
		}


		public FormPriority Priority
		{
			get { return FormPriority.Normal; }
		}

		public IForm CreateInstance()
		{
			return new MailingPhantomForm();
		}

		public IFormInfo Clone()
		{
			return null;
		}

		public Image Icon
		{
			get
			{
				return null;
			}
		}

		string IExtensionContextInfo.UniqueName
		{
			get { return MailingPhantomFormInfo.UniqueName; }
		}


		#endregion

		#region IExtensionContextInfo Members

		public string Name
		{
			get { return Resource.BrimeTroMailingPhantomFormName; }
		}

		public string Description
		{
			get { return Resource.BrimeTroMailingPhantomFormName; }
		}

		#endregion

		#region Implements ICommandsInfo

		/// <summary>
		/// Base actions come first, then the send action, whose name equals
		/// MailingPhantomForm.ActionSendNBUXMLName so ActionPerform routes it there; the list is
		/// built anew on each get.
		/// </summary>
		public IActionInfo[] ActionInfos
		{
			get
			{
				var al = new List<IActionInfo>();
				al.AddRange(BasePropertiesControlActions.ActionInfos);

				const string strActions = "Actions";

				var actionInfo = new ActionInfo(MailingPhantomForm.ActionSendNBUXMLName, Resource.SendEmailOBTELIX, Resource.SendEmailOBTELIXDescription,
					Resource.ImageEmail, 1, ToolStripItemDisplayStyle.ImageAndText, true, strActions, null, true, Shortcut.None, 1);
				al.Add(actionInfo);

				return al.ToArray();
			}
		}

		#endregion
	}
}
