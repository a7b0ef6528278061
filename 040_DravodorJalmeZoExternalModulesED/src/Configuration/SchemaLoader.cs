/*
 * Deploys the EDMS routing documents module schema into the object store. LoadSchema stores the
 * session, runs a repair pass, imports a long, fixed sequence of category and object XML files
 * through _ImportXMLData, and then checks the parent links of task types and routes. Every helper
 * works through the _Session field, which only LoadSchema assigns, so none of them may run before
 * it. The imports run strictly in the written order, and _DeployIncomingToDepartmentFolder,
 * _DeployNotifications and _DeployTransferOfOverdueTasks are reached only from inside
 * _DeploySchema. Failures in the repair pass and in removing old inheritance are traced and
 * skipped, while the other steps let exceptions through.
 */
using System;
using System.Reflection;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Converter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Notifications;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Notifications;
using Dravodor.JalmeZo.ExternalModules.TicketAuthentication.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Configuration
{
    /// <summary>
    /// Schema deployer built on SchemaVersionUpdater. The base constructor receives the session,
    /// the module name "EDMS.RoutingDocuments" and the number 101, and this class supplies
    /// LoadSchema.
    /// </summary>
    public class SchemaLoader : SchemaVersionUpdater
    {
		/// <summary>
		/// Session used by every private helper. The constructor leaves it null and each LoadSchema
		/// call sets it, so a helper reached earlier would throw a NullReferenceException.
		/// </summary>
		private ApplicationServer.ISession _Session;

		/// <summary>
		/// Server instance name, read only to fill the start message traced in _DeploySchema.
		/// </summary>
		private readonly string _ServerInstanceName;
		/// <summary>
		/// The session given here goes only to the base constructor. LoadSchema receives its own
		/// session argument, and that one is what the helpers use.
		/// </summary>
		internal SchemaLoader (ApplicationServer.ISession session, String serverInstanceName) : base (session, "EDMS.RoutingDocuments", 101)
        {
            _ServerInstanceName = serverInstanceName;
        }

        /// <summary>
        /// Runs the steps in a fixed order: repair pass, library import, removal of old parent
        /// links, main import, then the two inheritance checks. The checks run last, so they read
        /// the state left by all the imports.
        /// </summary>
        public override void LoadSchema (ApplicationServer.ISession session)
        {
            
            // Must be assigned before any helper below, since all of them read _Session.
            _Session = session;

            #region TasksRemoving
            FixInvalidSchema fixer = new FixInvalidSchema(session.ObjectDataManager);
            // Any exception from the repair pass is only traced, so a failed repair never stops
            // the schema import that follows.
            try
            {
                fixer.Process();
            }
            catch (Exception e) 
            {
                TraceSources.Main.Instance.TraceError(e.ToString());
            }
            #endregion

			// The library categories and objects are imported before the main schema sequence.
			_DeploySchemaEDMSLibrary ();
            // Unlike the steps after it, this step traces its own failures and lets loading
            // continue.
            _RemoveOldInheritance();
			// Exceptions from the import calls and the two checks are not caught in this class, so
			// they reach the caller of LoadSchema.
			_DeploySchema ();
            _ValidateTaskTypeInheritance();
            _ValidateRouteInheritance();
        }
        /// <summary>
        /// Исправление таких записей: если родителем дочернего объекта словаря типов заданий
        /// является не сам словарь, то родителем будет назначен словарь типов заданий.
        /// </summary>
        private void _ValidateTaskTypeInheritance()
        {
            IObjectDataManager obj = _Session.ObjectDataManager;
            ApplicationServer.ObjectDataManagment.AccessControl.IManager ac = obj.AccessControlManager;

            // Children are read through the Documents attribute tag of the folder schema. A null
            // or empty result means there is nothing to fix, and the method returns early.
            OID[] children = obj.GetChildren(Dictionaries.TaskTypesDictionary, BusinessLogic.Schema.Folder.Attributes.Documents.Tag);
            if (children == null || children.Length == 0)
                return;

            // Parents are fetched in one batch, and parents[i] is taken to belong to children[i].
            // For example, children {A, B} with parents {dictionary, X} leads to only B being
            // moved under the dictionary.
            OID[] parents = ac.GetParents(children);
		
            for (int i = 0; i < children.Length; i++)
            {
                OID child = children[i];
                // IsEquals compares the stored parent with the dictionary ID. A match leaves the
                // child as it is, so the loop writes only where needed.
                if (!parents[i].IsEquals(Dictionaries.TaskTypesDictionary))
                    ac.SetParent(child, Dictionaries.TaskTypesDictionary);
            }
        }
		private void _ValidateRouteInheritance ()
		{
			ApplicationServer.ObjectDataManagment.Categories.IManager manager = _Session.ObjectDataManager.CategoriesManager;
			// The parent is appended only when the route category neither is nor already inherits
			// from the route notification category, so repeated LoadSchema runs add no duplicate
			// parent.
			if (!manager.IsOrInheritedFrom (BusinessLogic.Routes.Schema.Route.Category.OID, Schema.Notifications.RouteNotification.Category.ID))
			{
				manager.AppendParentCategories (BusinessLogic.Routes.Schema.Route.Category.OID, Schema.Notifications.RouteNotification.Category.ID);
			}
		}
		private void _RemoveOldInheritance ()
		{
			try
			{
				// Point categories that must no longer list CA_Task among their parent categories.
				OID [] ids = new OID []
				{
					EDMS.Schema.Routes.ExaminationPoint.Category.OID,
					EDMS.Schema.Routes.ExecutionPoint.Category.OID,
					EDMS.Schema.Routes.ExecutionAutoClosePoint.Category.OID
				};
				// Existence is checked first so that categories absent from this database are
				// skipped; exist[i] answers for ids[i].
				var exist = _Session.ObjectDataManager.GetExistance (ids);
				for (int i = 0; i < exist.Length; i++)
				{
					// Only existing categories are touched, and a false entry skips its ID.
					if (exist [i])
					{
						// Removes the CA_Task category ID from this category's ParentCategories
						// property.
						_Session.ObjectDataManager.RemoveChild(ids [i], ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.ParentCategories, CA_Task.CategoryId);
					}
				}
				// Categories to delete outright if they still exist, identified only by fixed IDs.
				OID[] oldCategories = new OID[]
				{
					Converter.FromString ("00000000ABFFBA6251844516B07DAF7719F528A7"),
					Converter.FromString ("000000004ED35FA01A4C4A36888D5E427DD29F5D"),
					Converter.FromString ("0000000051184C7C47004BEF8C20F3EF7F6B6DC6"),
					Converter.FromString ("00000004C476D286B34546569EE47D36A101C607")
				};
				var existIDs = _Session.ObjectDataManager.GetExistance (oldCategories);
				if (existIDs != null)
				{
					for (int i = 0; i < existIDs.Length; i++)
					{
						// Each delete runs in its own try, so one failing ID does not stop the
						// remaining IDs from being deleted.
						try
						{
							if (existIDs [i])
								_Session.ObjectDataManager.DeleteObjects (new OID [] { oldCategories [i] });
						}
						catch (Exception)	// Возможно, удаляемые категории только что помечены как удаленные
						{ }
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure not caught per item is traced as non-fatal and the method returns
				// normally, so LoadSchema goes on to _DeploySchema.
				TraceSources.Main.Instance.TraceError("_RemoveOldInheritance (non-fatal): " + ex.ToString());
			}
		}
		/// <summary>
		/// Imports the library part: three category files that share one resource name, then the
		/// library objects, then the template folder and template dictionary categories, each with
		/// its own resource name.
		/// </summary>
		private void _DeploySchemaEDMSLibrary ()
		{
			// The third argument is true for category files and false for object files, matching
			// the Category and Objects parts of the names.
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Library.Category.RoutePoints.Notification.Settings.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Library.Category.EDMS.RoutingDocumentsLibrary", true);
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Library.Category.EDMS.RoutingDocuments.TaskColorHighlight.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Library.Category.EDMS.RoutingDocumentsLibrary", true);
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Library.Category.EDMS.RoutingDocumentsLibrary.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Library.Category.EDMS.RoutingDocumentsLibrary", true);

			_ImportXMLData ("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Library.Objects.EDMS.RoutingDocumentsLibrary.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Library.Objects.EDMS.RoutingDocumentsLibrary", false);
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Library.Category.EDMS.RoutingDocumentsLibrary.TemplateFolder.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Library.Category.EDMS.RoutingDocumentsLibrary.TemplateFolder", true);
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Library.Category.EDMS.RoutingDocumentsLibrary.TemplateDictionary.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Library.Category.EDMS.RoutingDocumentsLibrary.TemplateDictionary", true);
		}
		/// <summary>
		/// Imports the incoming-to-department folder category and objects, the minimal department
		/// objects and the routing department category. It then makes sure the business logic
		/// department category inherits from this module's department category.
		/// </summary>
		private void _DeployIncomingToDepartmentFolder ()
		{
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Folders.IncomingToDepartment.Category.Incoming to department.Folder.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Folders.IncomingToDepartment.Category.Incoming to department.Folder", true);
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Folders.IncomingToDepartment.Objects.Incoming to department.Folder.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Folders.IncomingToDepartment.Objects.Incoming to department.Folder", false);

			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Folders.Objects.Department.Minimal.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Folders.Objects.Department.Minimal", false);

			// This category file is paired with the resource name of the Department.Minimal
			// objects rather than a name of its own.
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Folders.Category.Routing.Department.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Folders.Objects.Department.Minimal", true);

			//Обязательное наследование категории подразделения от категории подразделения модуля
            ApplicationServer.ObjectDataManagment.Categories.IManager manager = _Session.ObjectDataManager.CategoriesManager;
			// Checked before appending, so running the loader again does not add the parent a
			// second time.
			if (!manager.IsOrInheritedFrom (BusinessLogic.Schema.Department.Category.OID, Schema.Department.Category.ID))
			{
				manager.AppendParentCategories (BusinessLogic.Schema.Department.Category.OID, Schema.Department.Category.ID);
			}
		}
		/// <summary>
		/// Main import sequence, grouped into tasks, routes, task folders and other items. The
		/// department folder, notification and overdue transfer imports are slotted in by helper
		/// calls at fixed points.
		/// </summary>
		private void _DeploySchema ()
		{
            // Traces the start using a resource format string, the current time and the server
            // instance name from the constructor.
            TraceSources.Main.Instance.TraceInformation(Resources.DeploySchemeStarted, EventFormatter.Time, _ServerInstanceName);
            #region Tasks
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Task_Project.Category.TaskSubsystem.TaskType.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Task_Project.Category.TaskSubsystem.TaskType", true);
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Task_Project.Category.TaskSubsystem.TaskTypeDictionary.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Task_Project.Category.TaskSubsystem.TaskTypeDictionary", true);
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Task_Project.Objects.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Task_Project.Objects", false);
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Task_Project.Category.ObjectWithTaskType.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Task_Project.Category.ObjectWithTaskType", true);

			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Common.Category.Hidden document information.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Common.Category.Hidden document information", true);
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Common.Category.CloseManualTasksByTimeout.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Common.Category.CloseManualTasksByTimeout", true);

			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.DigitalSignature.Objects.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.DigitalSignature.Objects", false);
			#endregion
			#region Routes
			_ImportXMLData ("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Routes.Category.BasePoint.xml",
							"Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Routes.Category.BasePoint", true);
			// Shares the BasePoint resource name instead of having one of its own.
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Routes.Category.PointWithFinishNotifications.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Routes.Category.BasePoint", true);
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Routes.Category.BasicPoint.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Routes.Category.BasicPoint", true);
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Routes.Category.ExecutionPoint.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Routes.Category.ExecutionPoint", true);

			// Some imports, such as this one, pass null where others give a resource name.
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Routes.Objects.xml", null, false);

			// The CA.Task category is imported after the route objects and before the folder task
			// and route point categories.
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Task_Project.Category.CA.Task.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Task_Project.Category.CA.Task", true);

			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Task_Project.Category.BaseFolderTask.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Task_Project.Category.BaseFolderTask", true);
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Task_Project.Object.BaseFolderTask.xml",
							"Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Task_Project.Object.BaseFolderTask", false);
			// Маршрут, выпол-е
			_ImportXMLData ("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Task_Project.Category.RoutePoint.Examination.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Task_Project.Category.RoutePoint.Examination", true);
			// Маршрут, исполнение
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Task_Project.Category.RoutePoint.Execution.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Task_Project.Category.RoutePoint.Execution", true);
			// Маршрут, исполнение с автозакрытием
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Task_Project.Category.RoutePoint.ExecutionAutoClose.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Task_Project.Category.RoutePoint.ExecutionAutoClose", true);
			// Маршрут, согласование
			_ImportXMLData ("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Approval.Category.Approval.BaseApproval.xml", null, true);
			// Imported right after BaseApproval, which has no resource name, and before
			// ApprovalAddOthers.
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Approval.Category.Approval.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Approval.Category.Approval", true);
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Approval.Category.ApprovalAddOthers.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Approval.Category.ApprovalAddOthers", true);

			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.DocumentSend.Category.DocumentWithExecution.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.DocumentSend.Category.DocumentWithExecution", true);
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.DocumentSend.Category.CanSendForApproval.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.DocumentSend.Category.CanSendForApproval", true);

			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.DocumentSend.Category.Execution.ExecutionAutoClose.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.DocumentSend.Category.Execution.ExecutionAutoClose", true);
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.DocumentSend.Category.Execution.ExecutionHandClosing.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.DocumentSend.Category.Execution.ExecutionHandClosing", true);
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.DocumentSend.Category.Execution.Examination.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.DocumentSend.Category.Execution.Examination", true);
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.DocumentSend.Category.CanSendForExecution.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.DocumentSend.Category.CanSendForExecution", true);
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.DocumentSend.Object.CanSendForExecution.xml",
						   null, false
			);

			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Routes.Category.BaseRoute.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Routes.Category.BaseRoute", true);
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Routes.Category.RoutesProcessing.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Routes.Category.RoutesProcessing", true);
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Routes.Category.Route.Execution.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Routes.Category.Route.Execution", true);
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Routes.Category.Route.Registration.xml", null, true);
			// Notification.Ext uses the BaseRoute resource name.
			_ImportXMLData ("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Routes.Category.Route.Notification.Ext.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Routes.Category.BaseRoute", true);
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Routes.Category.Route.Approval.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Routes.Category.Route.Approval", true);

			// Публикация документа в папке
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Routes.Category.PublicationOfDocumentInFolder.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Routes.Category.PublicationOfDocumentInFolder", true);

			// Копирование дубликата ссылки
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Routes.Category.CopyReferencePoint.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Routes.Category.CopyReferencePoint", true);


			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Task_Project.Object.Links.xml", null, false);
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Routes.Objects.Groups.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Routes.Objects.Groups", false);
			#endregion
			#region Tasks
			// Task objects are imported before the redirect task category.
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Tasks.Tasks.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Tasks.Tasks", false);

			// Задача перенаправления
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.TasksRedirect.Category.Tasks.Redirect.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.TasksRedirect.Category.Tasks.Redirect", true);
			#endregion
			#region TaskFolders
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Tasks.Category.TaskAbstract.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Tasks.Category.TaskAbstract", true);
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Task_Project.Category.TasksFolders.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Task_Project.Category.TasksFolders", true);
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Task_Project.Objects.TasksFolders.Views.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Task_Project.Objects.TasksFolders.Views", false);
			// "Мои задачи"
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Task_Project.Category.User.TaskSubsystem.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Task_Project.Category.User.TaskSubsystem", true);
			#endregion

			// Runs after the task folder imports and before the notification imports.
			_DeployIncomingToDepartmentFolder ();

			_DeployNotifications();

            #region other

			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Templates.Objects.Employee.Executor.Minimal.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Templates.Objects.Employee.Executor.Minimal", false);

			//Заполнение ссылок DI::Route::Point_Group, DS.Group::Route_Points, DI::Route::Incoming_Group, DS.Group::Routes
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Group.Links.xml", null, false);

			// панель задач для зарегистрированного документа
			_ImportXMLData ("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.DocumentSend.Category.TasksPanel.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.DocumentSend.Category.TasksPanel", true);
			// Категория добавляет отображение превью в папку (где только категория FolderTask)
			_ImportXMLData ("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Task_Project.Category.TaskFolderWithPreview.xml",
						   null, true);

			// Runs after the task panel and preview categories and before the reports.
			_DeployTransferOfOverdueTasks ();

			// Both report files use the single Reports.Resource name.
			_ImportXMLData ("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Reports.Category.PerformingDiscipline.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Reports.Resource", true);
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Reports.Object.Reports.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Reports.Resource", false);

			// The routing registration category is the last import of the main sequence; only the
			// inheritance checks in LoadSchema follow it.
			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Registration.Category.RoutingReqRegistration.xml",
						   "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Registration.Category.RoutingReqRegistration", true);
			#endregion
		}
		/// <summary>
		/// Imports the transfer-to-another-executor category, the overdue tasks transfer dictionary
		/// category and its objects, then the matching route point category.
		/// </summary>
		private void _DeployTransferOfOverdueTasks ()
		{
			_ImportXMLData ("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Task_Project.Category.TransferToAnotherExecutor.xml",
				"Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Task_Project.Category.TransferToAnotherExecutor", true);
			_ImportXMLData ("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Task_Project.Category.TaskSubsystem.TransferOfOverdueTasksDictionary.xml",
				"Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Task_Project.Category.TaskSubsystem.TransferOfOverdueTasksDictionary", true);
			_ImportXMLData ("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Task_Project.Object.TaskSubsystem.TransferOfOverdueTasksDictionary.xml",
				"Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Task_Project.Object.TaskSubsystem.TransferOfOverdueTasksDictionary", false);
			_ImportXMLData ("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Task_Project.Category.RoutePoint.TransferToAnotherExecutor.xml",
				"Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Task_Project.Category.RoutePoint.TransferToAnotherExecutor", true);
		}
		/// <summary>
		/// Imports the routing notification and task term notification categories, each followed by
		/// its objects with no resource name, then the notification tasks objects.
		/// </summary>
		private void _DeployNotifications ()
		{
			_ImportXMLData ("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Notifications.Category.RoutingNotification.xml",
				"Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Notifications.Category.RoutingNotification", true);
			_ImportXMLData ("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Notifications.Object.RoutingNotification.xml",
				null, false);

			// Уведомления о сроках решения поручения
			_ImportXMLData ("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Notifications.Category.NotificationsAboutTermsOfTask.xml",
				"Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Notifications.Category.NotificationsAboutTermsOfTask", true);
			_ImportXMLData ("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Notifications.Object.NotificationsAboutTermsOfTask.xml",
				null, false);

			_ImportXMLData("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Notifications.Tasks.xml",
				"Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schemas.Notifications.Tasks", false);
        }
		/// <summary>
		/// Forwards to the static SchemaVersionUpdater.ImportXMLData with the current session's
		/// object data manager and the assembly containing this class. It reads _Session, so it
		/// only works once LoadSchema has set it.
		/// </summary>
		private void _ImportXMLData (String xmlFileName, String resourcesFileName, Boolean isCategories)
		{
			SchemaVersionUpdater.ImportXMLData(_Session.ObjectDataManager, Assembly.GetExecutingAssembly(), xmlFileName, resourcesFileName, isCategories);
        }
    }
}
