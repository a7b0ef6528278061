/*
 * Prepares a newly built route for a document in one transaction. It reads the route's point list
 * and author, fills in the author when needed, links the document and attaches the route under the
 * document. It then gathers the first-level points and their next points without duplicates and
 * passes them to `PointsValidator`. An exception anywhere before `Commit` leaves the transaction
 * uncommitted.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Converter = Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder;
using System.Collections.Generic;
using TT = Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
    class RouteValidator
    {
        private ISession _Session;

        public RouteValidator(ISession userSession)
        {
            _Session = userSession
                ?? throw new ArgumentNullException("userSession");
        }

        public void ValidateRoute(DS.OID routeOID, DS.OID documentOID)
        {
            IObjectDataManager obj = _Session.ObjectDataManager;
            // The acting user both fills an author and identifies the user to `PointsValidator`.
            DS.OID userID = _Session.AccessControlManager.RoleManager.ActAsUserOID;

            using (TransactionWithEventsMarker transaction =
                new TransactionWithEventsMarker(_Session.EventsManager,
                _Session.TransactionManager))
            {
                // The order of these tags fixes the indexes below: `vals[0]` is the point list and
                // `vals[1]` is the author.
                DS.TPropertyTag[] tags = new DS.TPropertyTag[]
                {
                    Schema.Route.Attributes.RoutePoints.Tag,
                    Schema.Route.Attributes.Author.Tag,
                };

                DS.ObjectProperty[] vals = obj.GetProperties(routeOID, tags);

                if (vals == null)
                    throw new InvalidRouteException(OID.ToString(routeOID));

                // The point list must have the multi-OID type of the RoutePoints attribute,
                // otherwise the route is rejected with the no-points message.
                if (vals[0].Value.Discriminator
                    != Schema.Route.Attributes.RoutePoints.Tag.Type)
                {
                    throw new InvalidRouteException(string.Format(Resources.NoPoints,
                        OID.ToString(routeOID)));
                }


                ////////////////////////////
                // Обновляет автора /////////
                ObjectPropertyList props = new ObjectPropertyList();

                // Only when the author value's discriminator is 10 is the acting user written as
                // author. Otherwise the existing author stays.
                if (vals[1].Value.Discriminator == 10)
                {
                    props.Add(Converter.Create(userID, Schema.Route.Attributes.Author.Tag));
                }

                // The linked document is always written, together with the author if set, in one
                // `SetProperties` call.
                props.Add(Converter.Create(documentOID, Schema.Route.Attributes.LinkedDocument.Tag));

                obj.SetProperties(routeOID, props.ToArray());
                // обновление проставленных значений



                ////////////////////////////
                // Обновляет точки /////////

                // Ссылки = точки на первом уровне
                DS.OID[] links = vals[0].Value.GetMVoidVal();

                // Точки второго уровня
                DS.OID[] subPoints = obj.GetChildren(links,
                    new DS.TPropertyTag[] { Schema.RoutePoint.Attributes.NextRoutePoints.Tag }, 
                    new DS.TableRestriction(), 
                    false);

                // Получение первого уровня
                Dictionary<DS.OID, object> all = new Dictionary<DS.OID, object>(
                    Converters.OID.EqualityComparer.Instance);

                // The dictionary serves as a set, so a point reached both as a first-level link
                // and as a next point is validated once.
                TT::Sets.FillDictionary(all, links);

                // Добавляет подчинение документу
                obj.AddChild(documentOID, Document.Attributes.Routes.Tag, routeOID);


                if (subPoints != null && subPoints.Length != 0)
                {
                    TT::Sets.FillDictionary(all, subPoints);
                }

                // First-level and second-level points together. Points further down the chain are
                // not collected here.
                DS.OID[] totalPoints = TT::Sets.GetKeyArray(all);

                // Проверка точек

                PointsValidator validator = new PointsValidator(userID, obj);
                validator.ValidatePoints(routeOID, documentOID, totalPoints);

                transaction.Commit();
            }
        }
    }
}
