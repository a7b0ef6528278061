/*
 * Builds and stores a display name for an execution route from the people and task types found
 * among its route points. It reads the route's points and author, then the author, category,
 * executor and document type of every point in one batch call. A resolution point decides the name
 * from its executor. Otherwise the distinct task types pick an execution or examination pattern,
 * filled with a point author's display name. Routes of other categories, or with no points or no
 * task types, keep their name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using Dravodor.JalmeZo.ExternalModules.EDMS.Components.UserManagement;

using Dravodor.TemplateLibrary;
using OID = DS.OID;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using String = System.String;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components.Routes.AllPoints
{
    public class RouteProcessor
    {
        /// <summary>
        /// The prepare flag records whether anyone other than the route author took part, either as
        /// a point author or as the resolver. It selects the WithPrepare patterns, which also take
        /// the route author's name.
        /// </summary>
        public static void PrepareDisplayNameForRoute(ISession session, DS.OID route, DS.OID routeCategory)
        {

            // выбираем только маршруты на исполнение
            if (session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(routeCategory, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes.Execution.Category.OID))
            {
                // Trace the time used
                using (new ExecutionTimeTrace(TraceSources.Main.Instance, "PrepareDisplayNameForRoute"))
                {


                    string sFormat = string.Empty;
                    string resultDisplayNameName = string.Empty;
                    // Used as a set of distinct point authors, with key and value holding the same
                    // OID.
                    Dictionary<DS.OID, DS.OID> autors = new Dictionary<DS.OID, DS.OID>(Converters.OID.EqualityComparer.Instance);
                    bool prepare = false;
                    bool isHasResolution = false;
                    DS.OID resolver = new DS.OID();

                    PropertiesRequest request = new PropertiesRequest(route, session.ObjectDataManager, new DS.TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route.Attributes.RoutePoints.Tag, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route.Attributes.Author.Tag });
                    // get all routePoints
                    DS.ObjectProperty routePoints;
                    // Without a RoutePoints value there is nothing to name, so the route is left
                    // unchanged.
                    if (!request.TryGetPropertyValue(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route.Attributes.RoutePoints.Tag, out routePoints))
                        return;


                    DS.OID author;
                    author = request[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route.Attributes.Author.Tag].Value.GetoidVal();
                    DS.OID[] routeElements = routePoints.Value.GetMVoidVal();

                    // get authors, resolver
                    // properties of routePoint required: author, category, executor,documentType
                    DS.TPropertyTag[] propertyTags = new DS.TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Author.Tag, ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Executor.Tag, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_DOC_TYPE };

                    // Row i holds the four values of routeElements[i] in propertyTags order, and
                    // the slot checks below skip rows whose values do not line up.
                    DS.ObjectProperty[][] properies = session.ObjectDataManager.GetProperties(routeElements, propertyTags);

                    // ----- id -> user-----
                    UsersCache users = UsersCache.GetCurrentInstance(session);

                    for (int i = 0; i < routeElements.Length; i++)
                    {

                        // Only the first three slots are required here; the document type is
                        // checked in the second loop.
                        if (properies[i] != null && PropertyTag.Equals(properies[i][0].PropertyTag, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Author.Tag) && PropertyTag.Equals(properies[i][1].PropertyTag, ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID) && PropertyTag.Equals(properies[i][2].PropertyTag, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Executor.Tag))
                        {
                            DS.OID authorOid = properies[i][0].Value.GetoidVal();
                            DS.OID routePointCatOid = properies[i][1].Value.GetoidVal();
                            DS.OID executor = properies[i][2].Value.GetoidVal();

                            autors[authorOid] = authorOid;
                            if (!OID.Equals(authorOid, author))
                            {
                                prepare = true;
                            }

                            // Worked case: route author A, a plain point by A, then a resolution
                            // point by A executed by R. The first point leaves prepare false, R
                            // differs from A so prepare becomes true, and the name is the
                            // WithPrepare resolution pattern filled with R's name and then A's.
                            // Points after the first resolution are never examined, so they cannot
                            // change prepare.
                            if (OID.Equals(routePointCatOid, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Resolution.Category.OID))
                            {
                                // resolution found
                                isHasResolution = true;
                                resolver = executor;
                                if (!OID.Equals(resolver, author))
                                {
                                    prepare = true;
                                }

                                // определяем шаблон
                                sFormat = prepare ? Resource.ResolutionRouteNamePatternWithPrepare : Resource.ResolutionRouteNamePattern;


                                IUser executorUser = users.GetUser(resolver);
                                IUser authorUser = users.GetUser(author);
                                if (prepare)
                                {
                                    // The names here come from UsersCache, not from object display
                                    // names as in the execution branch below.
                                    resultDisplayNameName = String.Format(sFormat, executorUser.GetInfo(UserInfoFields.Name).Name, authorUser.GetInfo(UserInfoFields.Name).Name);
                                }
                                else
                                {
                                    resultDisplayNameName = String.Format(sFormat, executorUser.GetInfo(UserInfoFields.Name).Name);
                                }

                                break;
                            }
                        }

                    }

                    //резолюции есть и больше ничего не нужно
                    if (isHasResolution)
                    {
                        // Writes only DisplayName and returns, so the task-type analysis is
                        // skipped.
                        session.ObjectDataManager.SetProperties(route, new DS.ObjectProperty[] { ObjectPropertyBuilder.Create(resultDisplayNameName, ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName) });
                        return;
                    }

                    // эмуляция множества - != таски могут сы одного и того же типа
                    Dictionary<DS.OID, DS.OID> taskTypes = new Dictionary<DS.OID, DS.OID>(Converters.OID.EqualityComparer.Instance);
                    // Holds the last type seen, which matters only when exactly one distinct type
                    // was found.
                    DS.OID taskType = new DS.OID();
                    for (int i = 0; i < routeElements.Length; i++)
                    {
                        // Rows whose fourth slot is not the document type are skipped here, though
                        // they may already have added their author in the first loop.
                        if (properies[i] != null && PropertyTag.Equals(properies[i][3].PropertyTag, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_DOC_TYPE))
                        {

                            DS.OID taskTypeTemp = properies[i][3].Value.GetoidVal();
                            taskTypes[taskTypeTemp] = taskTypeTemp;
                            taskType = taskTypeTemp;
                        }

                    }
                    // With no task type, no pattern applies, so no name is written.
                    if (taskTypes.Count == 0)
                        return;

                    // определяем шаблон
                    sFormat = prepare ? Resource.ExecutionRouteNamePatternWithPrepare : Resource.ExecutionRouteNamePattern;

                    // Example: two points that are both Examination give one distinct type, so the
                    // examine pattern is used, while Examination plus any other type keeps the
                    // execution pattern.
                    if (taskTypes.Count == 1 && OID.Equals(taskType, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Documents.Task.TaskType.Examination))
                    {
                        sFormat = prepare ? Resource.ExamineRouteNamePatternWithPrepare : Resource.ExamineRouteNamePattern;
                    }

                    // These are the distinct point authors from the first loop; the array is empty
                    // when no row passed the first slot checks.
                    DS.OID[] keys = autors.Values.ToArray();
                    if (keys == null || keys.Length == 0)
                        return;


                    // Only the first returned display name, the one for keys[0], is used, so other
                    // distinct authors do not appear in the name. The route author's name, when
                    // needed, comes from UsersCache instead.
                    String[] strings = session.ObjectDataManager.GetObjectDisplayNames(keys);
                    if (prepare)
                    {
                        string authorName = users.GetUser(author).GetInfo(UserInfoFields.Name).Name;
                        resultDisplayNameName = String.Format(sFormat, strings[0], authorName);
                    }
                    else
                    {
                        resultDisplayNameName = String.Format(sFormat, strings[0]);
                    }

                    // Overwrites any existing DisplayName of the route.
                    session.ObjectDataManager.SetProperties(route, new DS.ObjectProperty[] { ObjectPropertyBuilder.Create(resultDisplayNameName, ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName) });
                }
            }
        }
    }
}
