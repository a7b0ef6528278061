/*
 * Describes DocumentIncomingForm to the plugin host. The form opens as a window for objects of the
 * incoming-document category and is offered to two user groups. It contributes the base properties
 * actions plus four document actions. CreateInstance builds a new form each time. The action names
 * come from DocumentIncomingForm's constants, which that form's ActionPerform and
 * UpdateActionsButtons look up by string.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using DS;

using Dravodor.JalmeZo.ExternalModules.Vchasno.Schema;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.Vchasno.Plugin
{
    /// <summary>
    /// Most members return constants, and Clone, Icon and GetCategoryAttributeNames return null.
    /// </summary>
    public class DocumentIncomingFormInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo, IFormInfoUserGroup, IFormInfoOnlineHelp
    {
        /// <summary>
        /// Same value as DocumentIncomingForm.UniqueName, since both are that class's full type
        /// name. It is exposed through the explicit IExtensionContextInfo.UniqueName.
        /// </summary>
        public static readonly string UniqueName = typeof(DocumentIncomingForm).FullName;

		public FormContext Context {
			get { return FormContext.Window; }
		}
		
		public FormPriority Priority {
			get { return FormPriority.Normal + 100; }
		}
		
		public IForm CreateInstance()
		{
			return new DocumentIncomingForm();
		}
		
		public IFormInfo Clone()
		{
			return null;
		}
		
		public Image Icon {
			get { return null; }
		}
		
		string IExtensionContextInfo.UniqueName {
			get { return UniqueName; }
		}
		
		/// <summary>
		/// Name and Description return the same resource text.
		/// </summary>
		string IExtensionContextInfo.Name {
			get { return Resource.DocumentFormName; }
		}
		
		public string Description {
			get { return Resource.DocumentFormName; }
		}
		
		public string[] CategoryNames {
			// Only the BaseDocumentIncoming category is listed, which ties this form to that kind
			// of object.
			get { return new string[] {BaseDocumentIncoming.Category.Name};}
		}

		public string[] GetCategoryAttributeNames(string categoryName)
		{
			// No attribute names are supplied, whatever category is asked for.
			return null;
		}
        public OID[] UserGroups { 
            get
            {
                // Two groups are listed: the group in Groups.VchasnoOperators and the
                // administrators group of the access-control schema.
                return new OID[] { Groups.VchasnoOperators, ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID };
            }
        }
        public string URL { get { return @"https://help.example/"; } }
        /// <summary>
        /// A new list is built on every read, with the base properties actions first and then
        /// approve, reject, refresh and add signature in that order. Each entry repeats one number,
        /// 3 to 6 in that order, as its fifth and last arguments.
        /// </summary>
        public IActionInfo[] ActionInfos {
			get {
				var actions = new List<IActionInfo>();
				// Adding these first keeps the actions that BasePropertiesControl handles through
				// base.ActionPerform and base.UpdateActionsButtons.
				actions.AddRange(BasePropertiesControlActions.ActionInfos);
                // The first argument of each entry is the form's constant, so the form can find
                // the action by that name and handle it.
                actions.Add(new ActionInfo(DocumentIncomingForm.ActionApproveName
                                                 , Resource.ApproveDocument
                                                 , Resource.ApproveDocument
                                                 , Resource.ImageApproveDocument
                                                 , 3
                                                 , ToolStripItemDisplayStyle.ImageAndText
                                                 , true
                                                 , StandardMenuNames.MenuItemFile
                                                 , null
                                                 , true
                                                 , Shortcut.None
                                                 , 3));
				actions.Add(new ActionInfo(DocumentIncomingForm.ActionRejectName
                                                 , Resource.RejectDocument
                                                 , Resource.RejectDocument
                                                 , Resource.ImageRejectDocument
                                                 , 4
                                                 , ToolStripItemDisplayStyle.ImageAndText
                                                 , true
                                                 , StandardMenuNames.MenuItemFile
                                                 , null
                                                 , true
                                                 , Shortcut.None
                                                 , 4));
                actions.Add(new ActionInfo(DocumentIncomingForm.ActionRefreshName
                                                 , Resource.RefreshStatusDocument
                                                 , Resource.RefreshStatusDocument
                                                 , Resource.ImageRefreshDocument
                                                 , 5
                                                 , ToolStripItemDisplayStyle.ImageAndText
                                                 , true
                                                 , StandardMenuNames.MenuItemFile
                                                 , null
                                                 , true
                                                 , Shortcut.None
                                               , 5));
                
                // This entry passes false as its tenth argument, where the other three pass true.
                // At run time its enabled state follows the form's _ShowAddSignature flag.
                actions.Add(new ActionInfo(DocumentIncomingForm.ActionAddSignature
                                                 , Resource.AddSignatureText
                                                 , Resource.AddSignatureText
                                                 , Resource.ImageAddSignature
                                                 , 6
                                                 , ToolStripItemDisplayStyle.ImageAndText
                                                 , true
                                                 , StandardMenuNames.MenuItemFile
                                                 , null
                                                 , false
                                                 , Shortcut.None
                                                 , 6));

				return actions.ToArray();
			}
		}
	}
}
