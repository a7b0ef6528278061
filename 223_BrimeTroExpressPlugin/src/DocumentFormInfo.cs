/*
 * Describes to the host an in-place form of above-normal priority that creates a new DocumentForm
 * for messages in the inbound message category. It is keyed by the DocumentForm type's full name
 * and uses one resource string as both name and description. Its actions are those of the base
 * properties control, copied into a fresh array.
 */
using System.Drawing;
using UM = Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using View = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

namespace BrimeTro.Express.Plugin
{
	public class DocumentFormInfo: IFormInfo, UM.IExtensionContextInfo, ICommandsInfo
    {
		public FormContext Context
		{
			get { return FormContext.Inplace; }
		}

		public FormPriority Priority
		{
			get { return FormPriority.AboveNormal; }
		}

		public IForm CreateInstance()
		{
			return new DocumentForm();
		}

		public IFormInfo Clone()
		{
			return null;
		}

		public Image Icon
		{
			get { return null; }
		}

		/// <summary>
		/// Exposed statically and through the explicit interface member, so both report the same
		/// key.
		/// </summary>
		public static readonly string UniqueName = typeof(DocumentForm).FullName;
		
		string UM.IExtensionContextInfo.UniqueName
		{
			get
			{
                return DocumentFormInfo.UniqueName;
			}
		}

		string UM.IExtensionContextInfo.Name
        {
            get 
            {
                return Resource.DocumentFormName;
            }
        }

        public string Description
        {
			get 
            {
				return Resource.DocumentFormName;
			}
        }

		public string[] CategoryNames 
        {
			get { return new string[] { InboundMessage.CategoryName }; }
        }

		public string[] GetCategoryAttributeNames(string categoryName)
		{
			return null;
		}

        /// <summary>
        /// Forwarding CRUD from standard/property control.
        /// </summary>
		public UM.Commands.IActionInfo[] ActionInfos
		{
			get
			{
				// A new list is built on each read, so every caller gets its own array to change.
				System.Collections.Generic.List<UM.Commands.IActionInfo> infos = new System.Collections.Generic.List<UM.Commands.IActionInfo>();
				infos.AddRange(View.BasePropertiesControlActions.ActionInfos);
				return infos.ToArray();
			}
		}
	}
}
