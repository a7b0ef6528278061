/*
 * Runs the last step of an executor-replacement wizard. Perform reads the original executor, the
 * new executor and two replacement flags from SelectUserPage, and the checked routes from
 * SelectTemplateRoutesPage and SelectExistRoutesPage. It then rewrites matching route points
 * through the wizard's session. Template routes and existing routes each go through a static
 * helper with the same pattern: for each route, query its RoutePoints children under a
 * restriction, set Executor and DisplayName on every match, then advance the progress object by a
 * fixed step. When both flags are set, template routes are processed before existing routes. The
 * IAction transaction methods have empty bodies, and Description returns an empty string.
 */
namespace Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement.TemplateRoutes.WizardReplacement.Pages
{
    using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
    using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using Dravodor.JalmeZo.ObjectModel;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
    using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.TransferToAnotherExecutor;
    using Dravodor.FUIS.ActionProgress;
    using Dravodor.FUIS.Wizard.Blocks;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Страница "Операция выполняется".
    /// </summary>
    public class ProgressPage : ActionsPage, IAction
    {
        #region Конструкторы.

        /// <summary>
        /// Создает класс.
        /// </summary>
        public ProgressPage()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Методы.

        #region Методы интерфейса IAction.

        /// <summary>
        /// Запуск транзакции действия.
        /// </summary>
        public void BeginTransaction()
        {
            // ЗАГЛУШКА.
            // ПУСТОЕ ТЕЛО.
        }

        /// <summary>
        /// Подтверждение транзакции действия.
        /// </summary>
        public void CommitTransaction()
        {
            // ЗАГЛУШКА.
            // ПУСТОЕ ТЕЛО.
        }

        /// <summary>
        /// Откат транзакции действия.
        /// </summary>
        public void RollbackTransaction()
        {
            // ЗАГЛУШКА.
            // ПУСТОЕ ТЕЛО.
        }

        /// <summary>
        /// Описание выполняемого действия.
        /// </summary>
        public string Description
        {
            // Returns an empty string; the text the user sees while the action runs is set per
            // route through INotificatable.Description instead.
            get { return string.Empty; /* ЗАГЛУШКА. */}
        }

        /// <summary>
        /// Выполняет действие.
        /// </summary>
        /// <param name="actionProgressNotificatable">Объект для отображения процесса работы.</param>
        public void Perform(INotificatable actionProgressNotificatable)
        {
            // The page is hosted by ReplacementWizard, whose session supplies every read and write
            // below.
            ReplacementWizard wizard = this.Master as ReplacementWizard;

            #region Получение параметров из мастера.

            var session = wizard.JalmeZoSession.Session;

            // GetPreviousPage looks up the earlier wizard pages by type, so their current
            // selections are read at the moment the action runs.
            SelectUserPage selectUserPage = (SelectUserPage)base.GetPreviousPage(typeof(SelectUserPage));
            SelectTemplateRoutesPage selectTemplateRoutesPage = (SelectTemplateRoutesPage)base.GetPreviousPage(typeof(SelectTemplateRoutesPage));
            // Both route pages are fetched whatever the flags say; each page's selection is read
            // only inside the branch for its route kind.
            SelectExistRoutesPage selectExistRoutesPage = (SelectExistRoutesPage)base.GetPreviousPage(typeof(SelectExistRoutesPage));

            // User1OID is the executor being replaced and User2OID is the one put in its place.
            DS.OID user1OID = selectUserPage.User1OID;
            DS.OID user2OID = selectUserPage.User2OID;

            // The two flags choose which route kinds are processed; with neither set, Perform
            // changes nothing.
            bool isTransferInTemplateRoutesPage = selectUserPage.ReplacementInTemplateRoutes;
            bool isTransferInExistRoutesPage = selectUserPage.ReplacementInExistRoutes;

            #endregion

            #region Установка исполнителей в маршруте.

            // When both kinds are selected, one progress step is shared over the combined count,
            // and the method returns so the single-kind branches below do not also run.
            if (isTransferInTemplateRoutesPage && isTransferInExistRoutesPage)
            {
                // Делитель числа процесса выполнения (для конкретных маршрутов).
                DS.OID[] selectedTemplateRouteOIDs = selectTemplateRoutesPage.SelectedTemplateRouteOIDs;
                // Both selections are read before any write, so a single step size serves both
                // passes.
                DS.OID[] selectedExistRouteOIDs = selectExistRoutesPage.SelectedRouteOIDs;

                // This is integer division: 2 template routes and 1 existing route give 100 / 3 =
                // 33 per route, so the bar ends at 99 rather than 100.
                int actionProgressDelimiter = 100 /  (selectedTemplateRouteOIDs.Length + selectedExistRouteOIDs.Length);

                // 1) Выбранные типовые маршруты.
                _ReplaceInTemplateRoutes(actionProgressNotificatable, wizard, user1OID, user2OID, selectedTemplateRouteOIDs, actionProgressDelimiter);

                // 2) Выбранные маршруты.
                _ReplaceInExistRoutes(actionProgressNotificatable, wizard, user1OID, user2OID, selectedExistRouteOIDs, actionProgressDelimiter);

                return;
            }

            // At most one of this branch and the next can run here, because the case with both
            // flags returned above.
            if (isTransferInTemplateRoutesPage)
            {
                // Делитель числа процесса выполнения (для конкретных маршрутов).
                DS.OID[] selectedTemplateRouteOIDs = selectTemplateRoutesPage.SelectedTemplateRouteOIDs;

                // For example, 4 selected template routes give a step of 25 and a final progress
                // of 100.
                int actionProgressDelimiter = 100 / selectedTemplateRouteOIDs.Length;

                // Типовые маршруты.
                _ReplaceInTemplateRoutes(actionProgressNotificatable, wizard, user1OID, user2OID, selectedTemplateRouteOIDs, actionProgressDelimiter);
            }
            if (isTransferInExistRoutesPage)
            {
                // Делитель числа процесса выполнения (для конкретных маршрутов).
                DS.OID[] selectedExistRouteOIDs = selectExistRoutesPage.SelectedRouteOIDs;

                // For example, 7 routes give 100 / 7 = 14 per route and a final progress of 98.
                int actionProgressDelimiter = 100 / selectedExistRouteOIDs.Length;

                // Маршруты.
                _ReplaceInExistRoutes(actionProgressNotificatable, wizard, user1OID, user2OID, selectedExistRouteOIDs, actionProgressDelimiter);
            }

            #endregion
        }
        
        #endregion

        /// <summary>
        /// Замена исполнителя в выбранных типовых маршрутах.
        /// </summary>
        /// <param name="actionProgressNotificatable">Объект для отображения процесса работы.</param>
        /// <param name="wizard">Мастер.</param>
        /// <param name="user1OID">Первоначальный исполнитель</param>
        /// <param name="user2OID">Новый исполнитель.</param>
        /// <param name="selectedTemplateRouteOIDs">Выбранные типовые маршруты.</param>
        /// <param name="progressStep">Шаг.</param>
        private static void _ReplaceInTemplateRoutes(INotificatable actionProgressNotificatable, ReplacementWizard wizard, DS.OID user1OID, DS.OID user2OID, DS.OID[] selectedTemplateRouteOIDs, int progressStep)
        {
            // Each route is handled on its own: its matching points are updated, then progress
            // advances once, whether or not any point matched.
            for (int i = 0; i < selectedTemplateRouteOIDs.Length; i++)
            {
                // Shows which route is being processed; Resource.ProcessRouteText is a format
                // string filled with the route's display name.
                actionProgressNotificatable.Description = string.Format(Resource.ProcessRouteText, wizard.JalmeZoSession.GetObjectDisplayName(selectedTemplateRouteOIDs[i]));

                // Template routes are matched only by executor, so every point whose Executor
                // equals user1OID is selected, whatever its state.
                var userRestrictionHelper = new PropertyRestrictionHelper(RoutePoint.Attributes.Executor.Tag, user1OID, DS.relopEQ.ConstVal);
                // The single executor condition is wrapped in an AND table restriction, which is
                // passed to GetChildren as the filter for the route's RoutePoints children.
                var userTableRestrictionHelper = new TableRestrictionHelper(DS.resAND.ConstVal, userRestrictionHelper);

                // Проверим, могут ли быть существовать типовые маршруты с указанным сотрудником.
                var needRoutePointOIDs = wizard.JalmeZoSession.ObjectDataManager.GetChildren(
                    new DS.OID[] { selectedTemplateRouteOIDs[i] },
                    new DS.TPropertyTag[] { Route.Attributes.RoutePoints.Tag },
                    userTableRestrictionHelper,
                    true,
                    true);

                // A null or empty result means the route has no point with the old executor, so
                // only the progress advances.
                if (needRoutePointOIDs != null && needRoutePointOIDs.Length > 0)
                {
                    // В типового маршруте есть необходимый сотрудник, нужно совершить подмену в точках, где указан выбранный сотрудник.
                    for (int pointIndex = 0; pointIndex < needRoutePointOIDs.Length; pointIndex++)
                    {
                        // Each point gets its own property list, and all of its values are written
                        // in one SetProperties call.
                        List<DS.ObjectProperty> setValues = new List<DS.ObjectProperty>();

                        // 1) Значение атрибута "Исполнитель".
                        setValues.Add(ObjectPropertyBuilder.Create(user2OID, RoutePoint.Attributes.Executor.Tag));

                        // 2) Значение атрибута "Имя отображения".
                        string category = wizard.JalmeZoSession.CategoriesManager.GetObjectsCategories(new DS.OID[] { needRoutePointOIDs[pointIndex] })[0].DisplayName;
                        // The new display name is the point's first category name followed by the
                        // new executor's display name.
                        string userDisplayName = wizard.JalmeZoSession.GetObjectDisplayName(user2OID);

                        string displayName = string.Empty;
                        // For example, category "C" and user "U" give "C. U"; an empty or null
                        // user name gives just "C".
                        if (string.IsNullOrEmpty(userDisplayName))
                        {
                            displayName = category;
                        }
                        else
                        {
                            displayName = string.Format("{0}. {1}", category, userDisplayName);
                        }

                        // DisplayName is written together with Executor so that the point's
                        // visible name matches its new executor.
                        setValues.Add(ObjectPropertyBuilder.Create(displayName, PropertyTags.DisplayName));

                        // Срабатывает триггер изменения имени.
                        wizard.JalmeZoSession.ObjectDataManager.SetProperties(needRoutePointOIDs[pointIndex], setValues.ToArray());
                    }
                }

                // Progress grows by the same step for every route, and nothing here caps it at
                // 100.
                actionProgressNotificatable.Progress += progressStep;
            }
        }

        /// <summary>
        /// Замена исполнителя в выбранных маршрутах.
        /// </summary>
        /// <param name="actionProgressNotificatable">Объект для отображения процесса работы.</param>
        /// <param name="wizard">Мастер.</param>
        /// <param name="user1OID">Первоначальный исполнитель</param>
        /// <param name="user2OID">Новый исполнитель.</param>
        /// <param name="selectedExistRouteOIDs">Выбранные маршруты.</param>
        /// <param name="progressStep">Шаг.</param>
        private static void _ReplaceInExistRoutes(INotificatable actionProgressNotificatable, ReplacementWizard wizard, DS.OID user1OID, DS.OID user2OID, DS.OID[] selectedExistRouteOIDs, int progressStep)
        {
            // The restriction tree is built once, outside the route loop, because it is the same
            // for every route.
            var userRestrictionHelper = new PropertyRestrictionHelper(RoutePoint.Attributes.Executor.Tag, user1OID, DS.relopEQ.ConstVal);
            var userTableRestrictionHelper = new TableRestrictionHelper(DS.resAND.ConstVal, userRestrictionHelper);

            // Точка активна, исполнитель есть, когда точка не завершена, а доп.атрибут "Активно" указывает, что точка активна.
            var activeRestrictionHelper = new PropertyRestrictionHelper(RoutePoint.Attributes.Active.Tag, true, DS.relopEQ.ConstVal);
            var activeTableRestrictionHelper = new TableRestrictionHelper(DS.resAND.ConstVal, activeRestrictionHelper);

            // resNOT over an existence check on FinishDate matches points that have no finish date
            // yet.
            var completeRestrictionHelper = new ExistRestrictionHelper(RoutePoint.Attributes.FinishDate.Tag);
            var completeTableRestrictionHelper = new TableRestrictionHelper(DS.resNOT.ConstVal, completeRestrictionHelper);

            // With a single child, this AND node only wraps the negated finish-date check.
            var equalsTableRestrictionHelper = new TableRestrictionHelper(DS.resAND.ConstVal, completeTableRestrictionHelper);
            // A point passes if it is marked Active or has no FinishDate; the AND below also
            // requires user1OID as executor. This is the same filter SelectExistRoutesPage uses to
            // list routes, so the routes offered there are the ones that yield points here.
            var combinationTableRestrictionHelper = new TableRestrictionHelper(DS.resOR.ConstVal, activeTableRestrictionHelper, equalsTableRestrictionHelper);

            // Условие получения дочерних точек маршрута.
            var currentresultTableRestrictionHelper = new TableRestrictionHelper(DS.resAND.ConstVal, userTableRestrictionHelper, combinationTableRestrictionHelper);

            // Each route follows the same flow as the template helper: set the status text, update
            // the matching points, then advance progress.
            for (int i = 0; i < selectedExistRouteOIDs.Length; i++)
            {
                actionProgressNotificatable.Description = string.Format(Resource.ProcessRouteText, wizard.JalmeZoSession.GetObjectDisplayName(selectedExistRouteOIDs[i]));

                #region Замена в текущих маршрутах

                // Проверим, могут ли быть существовать маршруты с указанным сотрудником.
                var needRoutePointOIDs = wizard.JalmeZoSession.ObjectDataManager.GetChildren(
                    new DS.OID[] { selectedExistRouteOIDs[i] },
                    new DS.TPropertyTag[] { Route.Attributes.RoutePoints.Tag },
                    currentresultTableRestrictionHelper,
                    true,
                    true);

                // A route with no active or unfinished point for the old executor is left
                // unchanged.
                if (needRoutePointOIDs != null && needRoutePointOIDs.Length > 0)
                {
                    // В маршруте есть необходимый сотрудник, нужно совершить подмену в точках, где указан выбранный сотрудник.
                    for (int pointIndex = 0; pointIndex < needRoutePointOIDs.Length; pointIndex++)
                    {
                        // Unlike template route points, these points also get
                        // TransferToAnotherEmployee set to true in the same write as the executor
                        // change.
                        List<DS.ObjectProperty> setValues = new List<DS.ObjectProperty>();

                        // 1) Значение атрибута "Передавать задание другому из зоны ответственности".
                        setValues.Add(ObjectPropertyBuilder.Create(true, RoutePointTransferToAnotherExecutor.Attributes.TransferToAnotherEmployee.Tag));

                        // 2) Значение атрибута "Исполнитель".
                        setValues.Add(ObjectPropertyBuilder.Create(user2OID, RoutePoint.Attributes.Executor.Tag));

                        // 3) Значение атрибута "Имя отображения".
                        string category = wizard.JalmeZoSession.CategoriesManager.GetObjectsCategories(new DS.OID[] { needRoutePointOIDs[pointIndex] })[0].DisplayName;
                        string userDisplayName = wizard.JalmeZoSession.GetObjectDisplayName(user2OID);

                        string displayName = string.Empty;
                        // The naming rule is the same as for template routes: the category alone
                        // when the new executor has no display name, otherwise "category. user".
                        if (string.IsNullOrEmpty(userDisplayName))
                        {
                            displayName = category;
                        }
                        else
                        {
                            displayName = string.Format("{0}. {1}", category, userDisplayName);
                        }

                        setValues.Add(ObjectPropertyBuilder.Create(displayName, PropertyTags.DisplayName));

                        // Срабатывает триггер изменения имени.
                        wizard.JalmeZoSession.ObjectDataManager.SetProperties(needRoutePointOIDs[pointIndex], setValues.ToArray());
                    }
                }

                #endregion // Замена в текущих маршрутах

                // Progress advances once per route, even when no point matched.
                actionProgressNotificatable.Progress += progressStep;
            }
        }

        #endregion

        #region Методы компонента.

        /// <summary>
        /// Освобождает ресурсы.
        /// </summary>
        /// <param name="disposing">Указывает, нужно ли освобождать ресурсы.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose call, that is, when
            // disposing is true.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            // The base page releases its own resources after the container.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Создает компоненты страницы.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion

        #region Поля.

        /// <summary>
        /// Необходимые компоненты.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion
    }
}
