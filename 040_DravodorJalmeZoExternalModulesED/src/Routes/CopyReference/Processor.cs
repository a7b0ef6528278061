/*
 * Handles the after-points-started route event for copy-reference points. For each started point
 * of that category it resolves an executor and a destination folder, adds the route's linked
 * document to that folder, writes a result on the point through PointStatusApply, and queues the
 * point for closing. The folder comes either from the point's Folder attribute or from a subfolder
 * found by name. That subfolder is searched under the executor's entry-point folder or under the
 * root folder of the executor's department. A failure on one point becomes a negative status
 * carrying the exception text, and that point is still queued, so the loop moves on to the
 * remaining points.
 */
using System;
using System.Linq;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;

using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Components.Routes;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.TemplateLibrary.Queue;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;
using PropertyTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using String = System.String;
using Department = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department;
using Folder = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.CopyReference
{
    internal class Processor : BaseRouteEventsReciever
    {
        //очреедь закрытия точек
        IQueue _PointCloseQueue;
        /// <summary>
        /// Built in the constructor over the session's object data manager, so it writes through
        /// the same manager as the event handler.
        /// </summary>
        PointStatusApply _StatusApply;

        /// <summary>
        /// The base constructor receives OnAfterPointsStarted, which matches the
        /// _OnAfterPointsStarted override below.
        /// </summary>
        public Processor(ISession session, IQueue pointCloseQueue)
            : base(session, RouteManagerEventType.OnAfterPointsStarted, "CopyReference.Processor",
                TraceSources.Main.Instance)
        {
            // Points are never closed directly here; each one is handed to this queue through
            // _ClosePoint.
            _PointCloseQueue = pointCloseQueue ?? throw new ArgumentNullException(nameof(pointCloseQueue));
            _StatusApply = new PointStatusApply(session.ObjectDataManager);
        }

        protected override void _OnAfterPointsStarted(IRouteContext evContext, params DS.OID[] pointsOIDs)
        {
            // Keeps only the started points of the copy-reference category; the second output of
            // the filter is discarded.
            DS.OID[] routePointsOIDs = RoutePointsByCategory.FilterByCategory(evContext, EDMS_Routes_CopyReferencePoint.CategoryID, pointsOIDs, out _);

            // An event with no copy-reference points among the started ones needs no work.
            if (routePointsOIDs == null || routePointsOIDs.Length == 0)
                return;

            DS.OID routeID = evContext.Route.OID;
            DS.OID documentID = evContext.Route.LinkedDocument;
            // The route author is the fallback executor when a point has no Executor value.
            DS.OID initiatorRouteID = evContext.Route.Author;

            // allProps[i] below belongs to validPointsOIDs[i], so this array and the batch read
            // must keep the same order.
            DS.OID[] validPointsOIDs = routePointsOIDs.ToArray();

            Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.IObjectDataManager obj = this._Session.ObjectDataManager;

            // A single batch read for all points, with the four tags in a fixed order; props[0] to
            // props[3] are read by position. Each slot's tag is compared before its value is used,
            // and a slot with a different tag is treated as unset.
            DS.ObjectProperty[][] allProps = obj.GetProperties(validPointsOIDs,
                new DS.TPropertyTag[]
                {
                RoutePoint.Attributes.Executor.Tag,
                PropertyTags.EDMS_Routes_CopyReferencePoint.Folder,
                PropertyTags.EDMS_Routes_CopyReferencePoint.FolderName,
                PropertyTags.EDMS_Routes_CopyReferencePoint.SearchInFolderExecutor,
                });

            for (int i = 0; i < validPointsOIDs.Length; i++)
            {
                DS.OID pointID = validPointsOIDs[i];

                // Assigned before the try block so the catch block can still close the point with
                // this executor.
                DS.OID executor = initiatorRouteID;

                try
                {
                    DS.ObjectProperty[] props;
                    // A null row means the point object was not returned; the throw sends it to
                    // the catch block, which marks the point failed.
                    if ((props = allProps[i]) == null)
                        throw new ObjectNotExists("pointID: " + DS.OIDExtensions.ToStringRepresentation(pointID));

                    if (DS.TPropertyTagExtensions.IsEquals(props[0].PropertyTag, RoutePoint.Attributes.Executor.Tag))
                        executor = props[0].Value.GetoidVal();

                    // The value stays Unspecified when neither Folder nor FolderName is set, and
                    // the check after the branches then throws.
                    DS.OID destFolderID = OID.Unspecified;
                    //если атрибут имя папки пуст - то получаем папку из контекста маршрута, иначе - по имени папки и ответственного
                    if (DS.TPropertyTagExtensions.IsEquals(props[1].PropertyTag, PropertyTags.EDMS_Routes_CopyReferencePoint.Folder))
                        destFolderID = props[1].Value.GetoidVal();
                    else if (DS.TPropertyTagExtensions.IsEquals(props[2].PropertyTag, PropertyTags.EDMS_Routes_CopyReferencePoint.FolderName))
                    {
                        //имя папки верхнего уровня
                        string destFolderName = props[2].Value.GetstrVal();

                        //получаем точку входа ответственного (корневую папку)
                        DS.ObjectProperty[] prop;
                        // The executor's entry point is their root folder; a missing row or an
                        // unexpected tag stops this point with the NotRootFolder message.
                        if ((prop = obj.GetProperties(executor, new DS.TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserEntryPoint })) == null || !DS.TPropertyTagExtensions.IsEquals(prop[0].PropertyTag, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserEntryPoint))
                            throw new System.ApplicationException(String.Format(Resources.NotRootFolder, obj.GetObjectDisplayName(executor)));

                        //точкой входа является корневая папка
                        DS.OID rootFolderOID = prop[0].Value.GetoidVal();

                        // Defaults to false, so the department search runs unless
                        // SearchInFolderExecutor is present and true.
                        bool searchInRootFolder = false;
                        if (DS.TPropertyTagExtensions.IsEquals(props[3].PropertyTag, PropertyTags.EDMS_Routes_CopyReferencePoint.SearchInFolderExecutor))
                            searchInRootFolder = props[3].Value.GetbVal();

                        //ищем по указанному имени во всех папках точки входа корневой папки
                        if (searchInRootFolder)
                        {
                            //точка входа
                            DS.OID[] destFolderOIDs = _GetDestinationFolderOID(obj, rootFolderOID, executor, destFolderName);
                            if (destFolderOIDs == null || destFolderOIDs.Length == 0)
                                throw new System.ApplicationException(String.Format(Resources.NotFolderExecutor, destFolderName, obj.GetObjectDisplayName(executor)));

                            // When several subfolders match the name, the first one returned is
                            // used.
                            destFolderID = destFolderOIDs[0];
                        }
                        else //ищем по указанному имени во всех папках подразделения
                        {
                            // Department branch: executor, then department, then the department's
                            // root folder, with a distinct error message at each missing step.
                            prop = obj.GetProperties(executor, new DS.TPropertyTag[] { Department.Attributes.Department.Tag });
                            if (prop == null || !PropertyTag.Equals(prop[0].PropertyTag, Department.Attributes.Department.Tag))
                                throw new System.ApplicationException(String.Format(Resources.NotDepartmentExecutor, obj.GetObjectDisplayName(executor)));

                            //подразделение
                            DS.OID depID = prop[0].Value.GetoidVal();
                            //получаем корневую папку подразделения
                            prop = obj.GetProperties(depID, new DS.TPropertyTag[] { Department.Attributes.Folder.Tag });
                            if (prop == null || !PropertyTag.Equals(prop[0].PropertyTag, Department.Attributes.Folder.Tag))
                                throw new System.ApplicationException(String.Format(Resources.NotRootFolderInDepartment, obj.GetObjectDisplayName(depID)));

                            //корневая папка подразделения (точка входа)
                            DS.OID depFolderOID = prop[0].Value.GetoidVal();
                            // Only direct subfolders of the department root are searched, as in
                            // the entry-point branch.
                            DS.OID[] destFolderOIDs = _GetDestinationFolderOID(obj, depFolderOID, executor, destFolderName);
                            if (destFolderOIDs == null || destFolderOIDs.Length == 0)
                                throw new System.ApplicationException(String.Format(Resources.NotFolderInDepartmentExecutor, destFolderName, obj.GetObjectDisplayName(executor)));

                            destFolderID = destFolderOIDs[0];
                        }
                    }

                    // This catches both a missing folder attribute and a folder value that is
                    // present but empty or unspecified.
                    if (DS.OIDExtensions.IsEmptyOrUnspecified(destFolderID))
                        throw new System.ApplicationException("destFolderID.IsEmptyOrUnspecified");

                    // Links the route's document into the folder's Documents collection.
                    obj.AddChild(destFolderID, Folder.Attributes.Documents.Tag, documentID);

                    // The result is written before the point is queued, in the same order as in
                    // the catch block.
                    _StatusApply.SetGoodStatus(Resources.GoodStatus, pointID);
                    _ClosePoint(routeID, pointID, executor, documentID);
                }
                catch (Exception ex)
                {
                    // The exception message becomes the report text, including messages built from
                    // the resource formats above.
                    _StatusApply.SetBadStatus(ex.Message, pointID);
                    // The point is queued for closing in both outcomes.
                    _ClosePoint(routeID, pointID, executor, documentID);
                }
            }
        }

        /// <summary>
        /// Searches only the direct children of folderOID under the Folders tag. It first matches
        /// on UniqueName, then on DisplayName, and returns every match or null. Callers treat null
        /// and an empty array the same way.
        /// </summary>
        DS.OID[] _GetDestinationFolderOID(IObjectDataManager obj, DS.OID folderOID, DS.OID executorOID, string nameNecessaryFolder)
        {
            if (obj is null)
                throw new ArgumentNullException(nameof(obj));

            PropertyRestrictionHelper propNameHelperFolder = new PropertyRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName, nameNecessaryFolder,
                                                               DS.relopEQ.ConstVal);
            
            TableRestrictionHelper subFolderHelper = new TableRestrictionHelper(DS.resAND.ConstVal, propNameHelperFolder);

            DS.OID[] destFolder = obj.GetChildren(
                    new DS.OID[] { folderOID },
                    new DS.TPropertyTag[] { Folder.Attributes.Folders.Tag },
                    subFolderHelper);

            // A match by unique name is returned without trying the display name.
            if (destFolder != null && destFolder.Length > 0)
                return destFolder;

            //если папка недоступна (скрыта), то ничего не найдёт
            PropertyRestrictionHelper propHelperDisplayName = new PropertyRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName, nameNecessaryFolder,
                                                               DS.relopEQ.ConstVal);

            TableRestrictionHelper subFolderHelperDisplayName = new TableRestrictionHelper(DS.resAND.ConstVal, propHelperDisplayName);

            destFolder = obj.GetChildren(
                    new DS.OID[] { folderOID },
                    new DS.TPropertyTag[] { Folder.Attributes.Folders.Tag },
                    subFolderHelperDisplayName);

            if (destFolder != null && destFolder.Length > 0)
                return destFolder;

            // Callers turn null into a "folder not found" error for the executor or the
            // department.
            return null;
        }

        /// <summary>
        /// Закрыть точку
        /// </summary>
        void _ClosePoint(DS.OID routeID, DS.OID pointOID, DS.OID executorID, DS.OID documentID)
        {
            // The queue item carries the point, route, executor and document; the point is closed
            // when the queue processes this item, not here.
            Dravodor.JalmeZo.ExternalModules.EDMS.Components.Routes.ClosePointQueue.PointQueueObject newO = new Dravodor.JalmeZo.ExternalModules.EDMS.Components.Routes.ClosePointQueue.PointQueueObject(pointOID, routeID, executorID, documentID);
            _PointCloseQueue.AddToQueue(newO);
        }
    }
}
