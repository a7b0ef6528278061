/*
 * Describes to the host plugin framework the in-place form for Word report templates: its context,
 * priority, identity, display texts, category and the actions it offers. The host reads these
 * properties and calls CreateInstance to get the actual MSWordTemplateInplaceForm. The form's own
 * constants supply the unique name and the action names, so the descriptor and the form stay
 * matched by string. Every property gives the same answer on each read, but ActionInfos builds a
 * fresh array each time.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.MSWordTemplate.Plugin
{
    public class MSWordTemplateInplaceFormInfo : IFormInfoOverride
    {
        #region IFormInfoOverride Members
        public string[] OverridenFromsUniqueNames
        {
            get
            {
                return null;
            }
        }
        #endregion

        #region IFormInfo Members
        /// <summary>
        /// Контекст перегруженной формы.
        /// </summary>
        public FormContext Context
        {
            get { return FormContext.Inplace; }
        }

        /// <summary>
        /// Приоритет контекста. 
        /// В случае, когда существует несколько контекстов русуется тот, у которого наибольший приоритет.
        /// </summary>
        public FormPriority Priority
        {
            get { return FormPriority.Normal; }
        }

        /// <summary> Создание экземпляра плагина </summary>
        public IForm CreateInstance()
        {
            // Returns a new form on every call; no instance is cached or shared between callers.
            return new MSWordTemplateInplaceForm();
        }

        /// <summary> Клонирование плагина </summary>
        public IFormInfo Clone()
        {
            return null;
        }

        /// <summary> Иконка команды плагина </summary>
        public Image Icon
        {
            get { return null; }
        }

        /// <summary>
        /// Уникальное имя команды
        /// </summary>
        public string UniqueName
        {
            // Taken from the form class, so a change to the form's constant keeps both sides in
            // step.
            get { return MSWordTemplateInplaceForm.UniqueName; }
        }

        /// <summary> Имя команды плагина </summary>
        public string Name
        {
            get { return Resources.ControlDisplayName_Text; }
        }
        /// <summary> Описание команды плагина </summary>
        public string Description
        {
            // Reuses the display name as the description, so both texts show the same localized
            // string.
            get { return Resources.ControlDisplayName_Text; }
        }
        public string[] CategoryNames
        {
            // A single fixed category path; GetCategoryAttributeNames returns null for it and for
            // any other name.
            get { return new string[] { "JalmeZo.Business logic.Reporting.Report.WinWord" }; }
        }
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        #endregion

        #region ICommandsInfo Members

        /// <summary>
        /// Информация о действиях
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            get
            {
                // A new list is built on each read: the base property-control actions come first,
                // then the edit and import actions are appended, in that order.
                List<IActionInfo> infos = new List<IActionInfo>();
                infos.AddRange(BasePropertiesControlActions.ActionInfos);
                // The action name comes from the form's constant, which ties a clicked item back
                // to the form. The display text doubles as the description, and the icon comes
                // from Properties.Resources, a different class from the unqualified Resources used
                // for the texts.
                ActionInfo editTemplateBtnInfo = new ActionInfo
                                                       (
                                                        MSWordTemplateInplaceForm.ActionEditTemplateName,
                                                        Resources._Action_EditTemplate_Text,
                                                        Resources._Action_EditTemplate_Text,
                                                        Properties.Resources.cube_molecule,
                                                        -1, ToolStripItemDisplayStyle.ImageAndText, 
                                                        true,
                                                        StandardMenuNames.MenuItemFile, null,
                                                        true, Shortcut.None,
                                                        -1
                                                       );
                infos.Add(editTemplateBtnInfo);

                // Same layout as the edit action and the same File menu, but with its own
                // description string and an icon from the unqualified Resources class.
                ActionInfo importTemplateBtnInfo = new ActionInfo
                                                       (
                                                        MSWordTemplateInplaceForm.ActionImportTemplateName,
                                                        Resources._Action_ImportTemplate_Text,
                                                        Resources._Action_ImportTemplate_Desc,
                                                        Resources.image_Import,
                                                        -1, ToolStripItemDisplayStyle.ImageAndText, 
                                                        true,
                                                        StandardMenuNames.MenuItemFile, null,
                                                        true, Shortcut.None,
                                                        -1
                                                       );
                infos.Add(importTemplateBtnInfo);
                return infos.ToArray();
            }
        }

        #endregion
    }
}
