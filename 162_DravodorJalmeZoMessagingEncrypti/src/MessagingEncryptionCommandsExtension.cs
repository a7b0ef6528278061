using System;
using System.Collections.Generic;

using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;

namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin
{
    /// <summary>
    /// Расширение к плагину EncryptionSignaturePlugin (шифрование и подпись)
    /// </summary>
    public class MessagingEncryptionCommandsExtension : ICommandsExtension, IDisposable
    {
        #region Поля

        /// <summary>
        /// Контекст выделения, в котором находится текущее письмо
        /// </summary>
        private ISelectionContext _SelectionContext;

        #endregion Поля

        #region ICommandsExtension Members

        /// <summary>
        /// Инициализация
        /// </summary>
        /// <param name="viewContext">Views-информация о команде.</param>
        /// <param name="viewSite">Обеспечивает доступ к интерфейсам ObjectBrowser'а.</param>
        /// <param name="selectionContext">Information about the selected object if Mail-plugin is chosen in TreeView.</param>
        /// <param name="toolStripProvider">Контроллер, предоставляющий доступ ко всем панелям инструментов. </param>
        /// <returns>Значение true в случае успешного выполнения операции и false в противном случае.</returns>
        public bool InstallCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, IToolStripProvider toolStripProvider)
        {
            // Installing and updating both wrap the form manager site of the current browser form,
            // so forms opened later also get the decrypting site.
            this._SelectionContext = selectionContext;

            // Данное расширение связано со стандартным почтовым плагином функциями Encryption/Signature
            _ApplyFormManagerSiteEx(viewSite, toolStripProvider);

            return true;
        }

        /// <summary>
        /// Получить контекстное меню
        /// </summary>
        /// <param name="viewContext">Views-информация о команде.</param>
        /// <param name="viewSite">Обеспечивает доступ к интерфейсам ObjectBrowser'а.</param>
        /// <param name="selectionContext">Information about the selected object if Mail-plugin is chosen in TreeView.</param>
        /// <param name="contextMenuItems">Созданный массив ToolStripItem.</param>
        /// <returns>Значение true в случае успешного выполнения операции и false в противном случае.</returns>
        public bool GetContextMenuCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, out ToolStripItem[] contextMenuItems)
        {
            contextMenuItems = null;
            return false;
        }

        /// <summary>
        /// Обновление расширения
        /// </summary>
        /// <param name="viewContext">Views-информация о команде.</param>
        /// <param name="viewSite">Обеспечивает доступ к интерфейсам ObjectBrowser'а.</param>
        /// <param name="selectionContext">Information about the selected object if Mail-plugin is chosen in TreeView.</param>
        public void UpdateCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext)
        {
            this._SelectionContext = selectionContext;
            _ApplyFormManagerSiteEx(viewSite, null);
        }

        /// <summary>
        /// Метод для соединения сообщения с установкой/снятия шифрования и подписи
        /// </summary>
        /// <param name="viewSite">Обеспечивает доступ к интерфейсам ObjectBrowser'а.</param>
        /// <param name="toolStripProvider">Управление панелями плагина.</param>
        private void _ApplyFormManagerSiteEx(IViewSite viewSite, IToolStripProvider toolStripProvider)
        {
            // Views whose context form is not a browser form are left unchanged.
            IBrowserForm form = viewSite.ContextForm as IBrowserForm;
            if (form == null)
            {
                return;
            }

            // Each form manager is wrapped only once; without this set, every update would add
            // another FormManagerSiteEx on top of the last one.
            if (this._AllreadyAppliedFormManagers.Contains(form.FormManager))
            {
                return;
            }

            this._AllreadyAppliedFormManagers.Add(form.FormManager);

            // The new site wraps the current one and replaces it, so calls it does not handle
            // still reach the earlier site.
            FormManagerSiteEx formManagerExtension = new FormManagerSiteEx(form.FormManager.FormManagerSite);
            form.FormManager.FormManagerSite = formManagerExtension;
        }

        /// <summary>
        /// Менеджеры форм, для которых расширение уже установлено
        /// </summary>
        private HashSet<IFormManager> _AllreadyAppliedFormManagers = new HashSet<IFormManager>();

        /// <summary>
        /// Закрытие приложения
        /// </summary>
#pragma warning disable
        public void Shutdown()
#pragma warning restore
        {
            // After Shutdown, any later install or update throws NullReferenceException on the
            // set.
            this._AllreadyAppliedFormManagers = null;
        }

        /// <summary>
        /// Очистка
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Уникальное имя расширения
        /// </summary>
        public static string UniqueName
        {
            get
            {
                return typeof(MessagingEncryptionCommandsExtension).FullName;
            }
        }

        #endregion
    }
}
