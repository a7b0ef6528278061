/*
 * Registers the outgoing-server form with the plugin host. It is shown in place with high priority
 * and attached to the external POP3 account category. Each call to CreateInstance builds a new
 * form, and the info's unique name comes from the form class, so the two stay in step. The icon,
 * name and description come from resources, and the form offers only the actions of the base
 * properties control.
 */
using System.Collections.Generic;
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.InternetMail.Plugin.Address.AdvancedPOP3
{
   public class OutgoingServerFormInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo
   {
      #region Form placement
      public FormContext Context
      {
         get { return FormContext.Inplace; }
      }

      public FormPriority Priority
      {
         get { return FormPriority.High; }
      }
      #endregion

      #region Implementation of IFormInfo
      public IForm CreateInstance()
      {
         return new OutgoingServerForm();
      }

      public IFormInfo Clone()
      {
         return new OutgoingServerFormInfo();
      }
      #endregion

      #region Implementation of IExtensionContextInfo
      public Image Icon
      {
         get { return Resource.Server; }
      }

      public string UniqueName
      {
         get { return OutgoingServerForm.UniqueName; }
      }

      public string Name
      {
         get { return Resource.OutgoingServerFormName; }
      }

      public string Description
      {
         get { return Resource.OutgoingServerFormDesc; }
      }
      #endregion

      public string[] CategoryNames
      {
         get { return new string[] {"JalmeZo.Messaging.Transports.InternetMail.Address.ExternalPop3Account"}; }
      }

      public string[] GetCategoryAttributeNames(string categoryName)
      {
         // Returns null for any category name.
         return null;
      }

      #region Implementation of ICommandsInfo
      public IActionInfo[] ActionInfos
      {
         get
         {
            // Each read builds a new array from the base properties-control actions, and no
            // actions of its own are added.
            var actions = new List<IActionInfo>();
            actions.AddRange(BasePropertiesControlActions.ActionInfos);

            return actions.ToArray();
         }
      }
      #endregion
   }
}
