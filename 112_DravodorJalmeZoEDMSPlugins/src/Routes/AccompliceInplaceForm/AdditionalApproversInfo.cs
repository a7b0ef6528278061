using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.EDMS.Plugins;

namespace Dravodor.JalmeZo.EDMS.Plugins.Routes.AccompliceInplaceForm {
    /// <summary>
    /// AdditionalApproversInfo
    /// </summary>
    public class AdditionalApproversInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo {
        /// <summary>
        /// Уникальное имя контекста исполнения плагина
        /// </summary>
        public static readonly string UniqueName = typeof(AdditionalApproversForm).FullName;

        /// <summary>
        /// Form context.
        /// </summary>
        public FormContext Context {
            get {
                return FormContext.InplaceContainer;
            }
        }

        /// <summary>
        /// Form priority.
        /// </summary>
        public FormPriority Priority {
            get {
                return FormPriority.High;
            }
        }

        /// <summary>
        /// Создаёт экземпляр формы.
        /// </summary>
        /// <returns> Возвращает экземпляр формы.</returns>
        public IForm CreateInstance() {
            // Each call returns a new form instance.
            return new AdditionalApproversForm();
        }

        /// <summary>
        /// Копирует информацию о форме.
        /// </summary>
        /// <returns> Возвращает копию информации о форме.</returns>
        public IFormInfo Clone() {
            return null;
        }

        /// <summary>
        /// Object menu icon.
        /// </summary>
        public Image Icon {
            get {
                return null;
            }
        }

        /// <summary>
        /// Уникальное имя шаблона.
        /// </summary>
        string IExtensionContextInfo.UniqueName {
            // This is the form's full type name, so renaming or moving AdditionalApproversForm
            // changes this key.
            get { return UniqueName; }
        }

        /// <summary>
        /// Имя шаблона.
        /// </summary>
        public string Name {
            get {
                return Resources.AdditionalApprovers_Text;
            }
        }

        /// <summary>
        /// Описание шаблона.
        /// </summary>
        public string Description {
            get {
                return Resources.AdditionalApprovers_Text;
            }
        }

        /// <summary>
        /// Категория шаблона.
        /// </summary>
        public string[] CategoryNames {
            get {
                // The category system name is used literally, so it must match character for
                // character.
                return new string[] { "JalmeZo.EDMS.Approval.Approval with adding other employees" };
            }
        }

        /// <summary>
        /// Возвращает список наименований атрибутов для приведённой категории шаблонов.
        /// </summary>
        /// <param name="categoryName">наименование категории для которой необходимо получить наименования атрибутов</param>
        /// <returns>список наименований атрибутов для приведённой категории шаблонов</returns>
        public string[] GetCategoryAttributeNames(string categoryName) => new string[] { "Additional approvers" };

        /// <summary>
        /// Информация о действиях плагина.
        /// </summary>
        public IActionInfo[] ActionInfos {
            // Builds a new list on every read. The container's standard actions come first,
            // followed by the three actions of this form.
            get {
                List<IActionInfo> actions = new List<IActionInfo>();

                // The standard set is included whole. The form then hides or re-enables several of
                // these actions by name at run time instead of leaving them out here.
                actions.AddRange(ObjectContainerInplaceFormActions.ActionInfos);

                // ADD ADDITIONAL APPROVERS BUTTON AND PULLDOWN MENUITEM
                ActionInfo _AddAdditionalApproversActionInfo = new ActionInfo(AdditionalApproversForm.ActionAddAdditionalApproversName, // Action name.
                    Resources.AddAdditionalApprovers_Text,	// Action text.
                    Resources.AddAdditionalApprovers_Description,	// Action description.
                    Resources.ImageAddUsers,	// Action image.
                    -1,	// Tool bar position.
                    ToolStripItemDisplayStyle.ImageAndText, // Button display style: text, image and text, never shows.
                    true,	// Button visible flag.
                    StandardMenuNames.MenuItemFile,	// Pulldown menu root item name.
                    null,	// Action dropdown items.
                    true,	// Action visible in the menu.
                    Shortcut.None,	// Pulldown shortcut key.
                    -1);	// Pulldown menu position.

                // The action names reuse the form's constants, so ActionPerform and
                // UpdateActionsButtons match them without separate strings.
                actions.Add(_AddAdditionalApproversActionInfo);

                // DELETE ADDITIONAL APPROVERS BUTTON AND PULLDOWN MENUITEM
                ActionInfo _DeleteAdditionalApproversActionInfo = new ActionInfo(AdditionalApproversForm.ActionDeleteAdditionalApproversName, // Action name.
                    Resources.DeleteAdditionalApprovers_Text,	// Action text.
                    Resources.DeleteAdditionalApprovers_Description,	// Action description.
                    Resources.ImageDeleteUsers,	// Action image.
                    -1,	// Tool bar position.
                    ToolStripItemDisplayStyle.ImageAndText, // Button display style: text, image and text, never shows.
                    true,	// Button visible flag.
                    StandardMenuNames.MenuItemFile,	// Pulldown menu root item name.
                    null,	// Action dropdown items.
                    true,	// Action visible in the menu.
                    Shortcut.None,	// Pulldown shortcut key.
                    -1);	// Pulldown menu position.

                actions.Add(_DeleteAdditionalApproversActionInfo);

                // CHANGE CONTENTS TASK BUTTON AND PULLDOWN MENUITEM
                ActionInfo _СhangeContentsTaskActionInfo = new ActionInfo(AdditionalApproversForm.ActionСhangeContentsTaskName, // Action name.
                    Resources.СhangeContentsTask_Text,	// Action text.
                    Resources.СhangeContentsTask_Description,	// Action description.
                    Resources.SignDigital,	// Action image.
                    -1,	// Tool bar position.
                    ToolStripItemDisplayStyle.ImageAndText, // Button display style: text, image and text, never shows.
                    true,	// Button visible flag.
                    StandardMenuNames.MenuItemFile,	// Pulldown menu root item name.
                    null,	// Action dropdown items.
                    true,	// Action visible in the menu.
                    Shortcut.None,	// Pulldown shortcut key.
                    -1);	// Pulldown menu position.

                actions.Add(_СhangeContentsTaskActionInfo);

                // Callers get a fresh array each time, so changing it does not affect later reads.
                return actions.ToArray();
            }
        }
    }
}
