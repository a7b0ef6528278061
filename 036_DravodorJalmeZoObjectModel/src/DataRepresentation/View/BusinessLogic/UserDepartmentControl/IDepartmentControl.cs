using System;
using Dravodor.JalmeZo.ObjectModel.Data;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Messaging;


namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl
{
    /// <summary>
    /// Элемент управления, для получения выбраных элементов на структуре отдела персонала по базе.
    /// </summary>
    /// <remarks>
    /// есть два свойства для получения списка выбранных элементов:
    /// SelectedItems - универсальный, возвращает массив OID'ов
    /// SelectedAddresses - возвращает массив AddressDescription2, который явлется более оптимальным для отсылки документов.
    /// </remarks>
    public interface IDepartmentControl
    {
        /// <summary>
        /// Используемая сессия
        /// </summary>
        IJalmeZoSession Session 
        {
            // Must be set before use, since the lists are read through this session.
            get; set;
        }

        /// <summary>
        /// Группа, показывать только участников которой
        /// </summary>
        OID RestrictUserGroup
        {
            // When set, only members of this group are shown.
            get; set;
        }

        /// <summary>
        /// Множественный выбор
        /// </summary>
        bool MultiSelect
        {
            get; set;
        }

        /// <summary>
        /// Есть выбор только депаратаментов
        /// </summary>
        bool DepartamentSelect
        {
            get; set;
        }

        /// <summary>
        /// Массив выбраных пользователей
        /// </summary>
        OID[] SelectedItems
        {
            // Settable so the caller can preselect users.
            get;set;
        }

        /// <summary>
        /// Выбранные для представления в выбранном списке адреса
        /// </summary>
        AddressDescription2[] SelectedAddresses
        {
            // Read-only; derived from the current selection.
            get;
        }

        /// <summary>
        /// Список пользователей которых не надо показывать
        /// </summary>
        OID[] HiddenUsers
        {
            // Users in this list are left out of the display.
            get;set;
        }

        /// <summary>
        /// Показывать адресные книги.
        /// </summary>
        bool ShowAddressBooks
        {
            get; set;
        }

        /// <summary>
        /// Указывает, можно ли использовать в списках адресных книг адресные книги 
        /// направления буклетов и спусков
        /// </summary>
        bool ShowRoutingAddressBooks
        {
            get; set;
        }

        /// <summary>
        /// Можно ли выбирать адреса подразделений и групп среди "простых" адресов 
        /// </summary>
        bool AllowExtendedExecutorSelection
        {
            get; set;
        }
       
        /// <summary>
        /// Можно ли выбирать главного специалиста подразделения среди "простых" адресов 
        /// </summary>
        bool AllowDepartmentHeadSelection
        {
            get; set;
        }

        /// <summary>
        /// Reloads the display after the settings above change.
        /// </summary>
        void Refresh();

        /// <summary>
        /// Позволяет скрыть или отобразить доступ к поиску в спусках и рассылках (мнемоадресах).
        /// </summary>
        bool DistributionListsVisiblity
        {
            get; set;
        }

        /// <summary>
        /// Raised whenever the selection changes.
        /// </summary>
        event System.EventHandler SelectionChanged;
        event System.EventHandler ItemDoubleClicked;
    }

}
