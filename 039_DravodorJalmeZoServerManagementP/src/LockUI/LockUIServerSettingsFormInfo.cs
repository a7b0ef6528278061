/*
 * Describes the lock UI property page to the plugin host: shown in place at normal priority,
 * without an icon, under one settings category, using the base property-control actions. Name and
 * Description both come from the same resource string. CreateInstance returns a new form on each
 * call, while Clone and GetCategoryAttributeNames return null.
 */
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.ServerManagement.Plugin.LockUI
{
   public class LockUIServerSettingsFormInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo
   {
      #region Init

      public FormContext Context
      {
         get { return FormContext.Inplace; }
      }

      public FormPriority Priority
      {
         get { return FormPriority.Normal; }
      }

      public Image Icon
      {
         get { return null; }
      }

      /// <summary>
      /// Ties this info to the form through the form's static UniqueName.
      /// </summary>
      public string UniqueName
      {
         get { return LockUIServerSettingsForm.UniqueName; }
      }

      public string Name
      {
         get { return Resources.LockUIServerSettingsFormName; }
      }

      public string Description
      {
         get { return Resources.LockUIServerSettingsFormName; }
      }

      public string[] CategoryNames
      {
         get { return new string[] { "JalmeZo.System.Settings.Lock UI policy" }; }
      }

      public IActionInfo[] ActionInfos
      {
         get { return BasePropertiesControlActions.ActionInfos; }
      }

      #endregion Init

      #region Methoden

      public IFormInfo Clone()
      {
         return null;
      }

      public IForm CreateInstance()
      {
         return new LockUIServerSettingsForm();
      }

      public string[] GetCategoryAttributeNames(string categoryName)
      {
         return null;
      }

      #endregion Methoden
   }
}
