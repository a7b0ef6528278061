/*
 * A settings page for route templates that offers two actions: opening the replacement wizard, and
 * scanning routes for route points whose executor is in the employee category but is not
 * identified as a user by the access-control manager. ActivateRoutine must run before any click,
 * because it stores the session and subscribes both link handlers; Shutdown removes them again.
 * The scan gathers routes from three sources: department routes, the routes-templates folder and
 * per-user template folders. It merges the findings by route identifier, keeping the first text
 * found, and then either reports that nothing was found or opens ErrorTemplateRoutesForm. Both
 * save methods are empty, so the page never stores anything.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;

using Dravodor.JalmeZo.ApplicationServer.AccessControl;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using DS;

namespace Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement.TemplateRoutes
{
	/// <summary>
    /// Элемент управления страници "Шаблоны маршрутов".
    /// </summary>
    public partial class TemplateRoutesControl : UserControl, IRouteManagementSettingsControl
    {
		/// <summary>
		/// Сессия работы с СД.
		/// </summary>
        private IJalmeZoSession _Session;
		
		
		/// <summary>
        /// Получить или установить ссылку на страницу свойств.
        /// </summary>
        public IRouteManagementHostForm HostForm
        {
            get;
            set;
        }
		
		/// <summary>
		/// Получить булевое значение - были ли изменения в элементе управления.
		/// </summary>
		public bool Dirty
		{
			get
			{
				// The page edits no stored values, so it always reports no pending changes to the
				// host.
				return false;
			}
		}
		
		/// <summary>
		/// Инициализирует экземпляр класса.
		/// </summary>
        public TemplateRoutesControl()
        {
            InitializeComponent();
            // The template-routes link is hidden from the start; only the wizard and errors links
            // receive handlers, in ActivateRoutine.
            _TemplateRoutesLinkLabel.Visible = false;
        }

		/// <summary>
		/// Подключает свойство объекта к элементам управления окна.
		/// </summary>
		/// <param name="objectHolder">Свойство объекта.</param>
		public void ActivateRoutine(IObjectHolder objectHolder)
		{
			// The cast requires the holder to also implement ISessionHolder, otherwise it throws
			// InvalidCastException. Each call subscribes both handlers again, so every activation
			// must be matched by a Shutdown, or a click would run its handler twice.
			_Session = ((ISessionHolder)objectHolder).Session;
            _WizardLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(_WizardLinkLabel_LinkClicked);
            _ErrorsLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(_ErrorsLinkLabel_LinkClicked);
		}

        private void _ErrorsLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // First source: the department objects under the department dictionary folder, read
            // through the Departments attribute.
            DS.OID[] depOIDs = _Session.ObjectDataManager.GetChildren(new DS.OID[] { DepartmentDictionary.Folder.OID },
                new DS.TPropertyTag[] { DepartmentDictionary.Attributes.Departments.Tag }, new DS.TableRestriction(), false, true);
            Dictionary<DS.OID, string> depRouteOIDsWithError = new Dictionary<DS.OID, string>();
            if (depOIDs != null && depOIDs.Length > 0)
            {
                // The routes of all departments are fetched in a single call and checked together.
                DS.OID[] routesOIDs = _Session.ObjectDataManager.GetChildren(depOIDs, new DS.TPropertyTag[] { RoutesStorage.Attributes.Routes.Tag }, new DS.TableRestriction(), true, true);
                Dictionary<DS.OID, string> routesWithError = _GetTemplateRoutesWithError(routesOIDs);
                if (routesWithError != null && routesWithError.Count > 0)
                {
                    foreach (KeyValuePair<DS.OID, string> routeWithError in routesWithError)
                    {
                        // The first source to report a route wins. For example, if route X gets
                        // text A from the departments and text B from the templates, the merged
                        // map keeps A.
                        if (!depRouteOIDsWithError.ContainsKey(routeWithError.Key))
                        {
                            depRouteOIDsWithError[routeWithError.Key] = routeWithError.Value;
                        }
                    }
                }
            }
            
            // Second source: routes under the routes-templates root. They are checked whether or
            // not any departments were found.
            DS.OID[] templateOIDs = _Session.ObjectDataManager.GetChildren(new DS.OID[] { RoutesTemplates.OID },
                new DS.TPropertyTag[] { RoutesTemplates.Attributes.Routes.Tag }, new DS.TableRestriction(), true, true);
            Dictionary<DS.OID, string> templateWithError = _GetTemplateRoutesWithError(templateOIDs);
            if (templateWithError != null && templateWithError.Count > 0)
            {
                foreach (KeyValuePair<DS.OID, string> templateRoute in templateWithError)
                {
                    if (!depRouteOIDsWithError.ContainsKey(templateRoute.Key))
                    {
                        depRouteOIDsWithError[templateRoute.Key] = templateRoute.Value;
                    }
                }
            }

            // Third source: the user folders under the user-templates root, read through the
            // Folders attribute. The routes inside each folder are then fetched in one call.
            DS.OID[] userOIDs = _Session.ObjectDataManager.GetChildren(new DS.OID[] { RoutesTemplatesUsers.OID },
                new DS.TPropertyTag[] { Folder.Attributes.Folders.Tag }, new DS.TableRestriction(), true, true);

            if (userOIDs != null && userOIDs.Length > 0)
            {
                DS.OID[] userRouteOIDs = _Session.ObjectDataManager.GetChildren(userOIDs, new DS.TPropertyTag[] { RoutesTemplatesUsers.Attributes.Routes.Tag },
                    new DS.TableRestriction(), true, true);
                Dictionary<DS.OID, string> userRoutesWithError = _GetTemplateRoutesWithError(userRouteOIDs);
                if (userRoutesWithError != null && userRoutesWithError.Count > 0)
                {
                    foreach (KeyValuePair<DS.OID, string> userRouteWithError in userRoutesWithError)
                    {
                        if (!depRouteOIDsWithError.ContainsKey(userRouteWithError.Key))
                        {
                            depRouteOIDsWithError[userRouteWithError.Key] = userRouteWithError.Value;
                        }
                    }
                }
            }

            // An empty map after all three sources means no problems were found: only an
            // information message is shown and no list form opens.
            if (depRouteOIDsWithError.Count == 0)
            {
                MessageBox.Show(Resource.NotFoundProblemTemplateRoutesText, Resource.FindingErrorsTemplateRoutesCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // The list form is shown modally and disposed by using once it closes.
            using (ErrorTemplateRoutesForm errorForm = new ErrorTemplateRoutesForm(_Session, depRouteOIDsWithError))
            {
                errorForm.ShowDialog();
            }
        }

        /// <summary>
        /// Returns null for a null or empty array, and all callers check for that. Otherwise it
        /// returns a map that may be empty. Each route's points are loaded and each point's
        /// Executor property is read. For every executor that is in the employee category but whose
        /// WhatIs result is not ActorIdentity.User, one line is added, formatted from the point's
        /// and the executor's display names. Only routes with at least one such line get an entry.
        /// </summary>
        private Dictionary<DS.OID, string> _GetTemplateRoutesWithError(DS.OID[] templateRouteOIDs)
        {
            if (templateRouteOIDs == null || templateRouteOIDs.Length == 0)
                // Передан пустой список шаблонов.
                return null;

            Dictionary<DS.OID, string> templateRouteOIDsWithError = new Dictionary<DS.OID, string>();
            // One GetChildren call per route, so the number of server calls grows with the number
            // of routes.
            for (int i = 0; i < templateRouteOIDs.Length; ++i)
            {
                DS.OID[] routePointOIDs = _Session.ObjectDataManager.GetChildren(new DS.OID[] { templateRouteOIDs[i] },
                     new DS.TPropertyTag[] { Route.Attributes.RoutePoints.Tag }, new DS.TableRestriction(), true, true);
                StringBuilder sb = new StringBuilder();
                if (routePointOIDs != null && routePointOIDs.Length > 0)
                {
                    DS.ObjectProperty[][] executorOIDs = _Session.ObjectDataManager.GetProperties(routePointOIDs, new DS.TPropertyTag[] { RoutePoint.Attributes.Executor.Tag });
                    // The properties are used only when one row comes back per route point.
                    // Otherwise the route gets no text and is left out of the map.
                    if (executorOIDs != null && executorOIDs.Length == routePointOIDs.Length)
                    {
                        for (int j = 0; j < routePointOIDs.Length; ++j)
                        {
                            // Only the first property of each row is examined, and only if its tag
                            // is the Executor tag.
                            if (executorOIDs[j][0].PropertyTag.IsEquals(RoutePoint.Attributes.Executor.Tag))
                            {
                                DS.OID executorOID = executorOIDs[j][0].Value.GetoidVal();
                                if (_Session.ObjectDataManager.CategoriesManager.IsObjectBelongsToCategory(executorOID, Employee.Category.OID, false))
                                {
                                    ActorIdentity ident = _Session.AccessControlManager.WhatIs(executorOID);
                                    // Example: a route has point P1, whose executor is an employee
                                    // identified as a user, and point P2, whose executor is an
                                    // employee that is not. Only P2 adds a line, so the route is
                                    // listed with one line. A second line would be preceded by a
                                    // newline.
                                    if (ident != ActorIdentity.User)
                                    {
                                        if (sb.Length > 0)
                                        {
                                            sb.Append(Environment.NewLine);
                                        }
                                        sb.AppendFormat(Resource.NotEmployeeText,
                                                _Session.GetObjectDisplayName(routePointOIDs[j]),
                                                _Session.GetObjectDisplayName(executorOID));
                                    }
                                }
                            }
                        }
                    }
                }
                if (sb.Length > 0)
                {
                    templateRouteOIDsWithError[templateRouteOIDs[i]] = sb.ToString();
                }
            }
            return templateRouteOIDsWithError;
        }

        /// <summary>
        /// The wizard runs modally on the same session and is disposed when it closes.
        /// </summary>
        void _WizardLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (WizardReplacement.ReplacementWizard replaceWizard = new WizardReplacement.ReplacementWizard(_Session))
            {
                replaceWizard.ShowDialog();
            }
        }

		/// <summary>
		/// Выполняет действия после сохранения изменений.
		/// </summary>
		public void SaveCompleted()
		{
			// Дополнительные действия после сохранения, не нужны.
		}

		/// <summary>
		/// Сохраняет свойство в объект СМ.
		/// </summary>
		public void SaveRoutine()
		{
			// Дополнительное сохранения, не нужны.
		}
		
		/// <summary>
		/// Останавливает элемент управления при закрытии страницы.
		/// </summary>
		public void Shutdown()
		{
            // Removing a newly created delegate works because delegates to the same method and
            // target compare equal.
            _WizardLinkLabel.LinkClicked -= new LinkLabelLinkClickedEventHandler(_WizardLinkLabel_LinkClicked);
            _ErrorsLinkLabel.LinkClicked -= new LinkLabelLinkClickedEventHandler(_ErrorsLinkLabel_LinkClicked);
		}
    }
}
