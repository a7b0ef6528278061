/*
 * Digitally signs the points of a route on behalf of the session's user. The constructor checks
 * once whether the user is in the route-point signing group and stores the answer in _SignAll.
 * SignRoutePoints reads the route's list of points and opens each one. It signs a point when the
 * point's category supports digital signatures and either _SignAll is set or the point's own sign
 * flag is true. Each sign call also receives the IDs that earlier calls in the same run have
 * already returned.
 */
using System;
using System.Collections.Generic;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.TemplateLibrary;

using OID = DS.OID;
using TPropertyTag = DS.TPropertyTag;
using ApplicationServerConverters = Dravodor.JalmeZo.ApplicationServer.Converters;
using ObjectDataManagmentDigitalSignature = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature;
using BLRoutes = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Sign = Dravodor.JalmeZo.DigitalSignature.Sign;

namespace Dravodor.JalmeZo.EDMS.Plugins.RouteSign
{
    public class RouteSign 
    {
        #region private members

        private IJalmeZoSession _Session;
        /// <summary>
        /// True when the user belongs to the signing group. In that case every eligible point is
        /// signed whatever its own flag says, and this stays fixed for the life of the instance.
        /// </summary>
        private bool _SignAll;

        #endregion
        #region constructor

        public RouteSign(IJalmeZoSession session)
        {
            _Session = session ?? throw new ArgumentNullException(nameof(session));

            // IsUserInGroups gives one answer for each group passed, so index 0 is the answer for
            // the single group here.
            _SignAll = _Session.IsUserInGroups(new OID[]{BLRoutes.Groups.Objects.GroupSignRoutePointsWithDigitalSignature})[0];

            // Only group members get a manager that is initialized with null and tested at
            // construction. Other users skip this step.
            if (_SignAll)
            {
                var signManager = new Dravodor.JalmeZo.DigitalSignature.Sign.Manager(_Session);
                signManager.Initialize(null);
                signManager.TestSign();
            }
        }

        #endregion
        #region public methods

        public void SignRoutePoints(OID route)
        {
            var streamManager = _Session;
            var signManager = new Dravodor.JalmeZo.DigitalSignature.Sign.Manager(_Session);

            IPropertyValueHolder[][] properties = streamManager.GetObjectsProperties(
                new OID[] { route },
                new TPropertyTag[]
                {
                    BLRoutes.Route.Attributes.RoutePoints.Tag
                });

            // If the route-point property is null or absent, the method ends without signing
            // anything.
            if (properties != null && properties.Length > 0 &&
                properties[0] != null && properties[0][0].Exists)
            {
                OID[] routePointsIDs = properties[0][0].Property.GetMVoidVal();
                Dictionary<OID, Dravodor.JalmeZo.DigitalSignature.Sign.SignResult> result = new Dictionary<OID, Dravodor.JalmeZo.DigitalSignature.Sign.SignResult>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

                for (int i = 0; i < routePointsIDs.Length; i++)
                {
                    // Each point is disposed at the end of its own iteration, after its signing
                    // has finished.
                    using (IObjectHolder originalObject = streamManager.OpenObject(routePointsIDs[i]))
                    {
                        if (originalObject.Category.IsOrInheritedFrom(ObjectDataManagmentDigitalSignature.Schema.ObjectWithDigitalSignatures.Category.OID))
                        {
                            bool signPoint = _SignAll;

                            // If the flag is missing or absent, signPoint stays false and the
                            // point is skipped.
                            if (!signPoint)
                            {
                                IObjectPropertyHolder signPointProperty = originalObject[BLRoutes.RoutePoint.Attributes.SignWithDigitalSignature.Tag];

                                if (signPointProperty != null && signPointProperty.Exists)
                                {
                                    signPoint = signPointProperty.BoolValue;
                                }
                            }

                            if (signPoint)
                            {
                                // These are the keys of the results so far, passed to Sign with
                                // the current point. Example: for points A, B and C with only A
                                // and C flagged, A's call gets an empty array and C's call gets
                                // the IDs that A's call returned.
                                OID[] signedRoutePoints = Sets.GetKeyArray(result);

                                signManager.TestSign();
                                Sign.SignResult[] signResults = signManager.Sign(
                                    originalObject,
                                    ApplicationServerConverters.OID.Unspecified, 
                                    false,
                                    signedRoutePoints);
                                if (signResults != null)
                                {
                                    foreach (Sign.SignResult signResult in signResults)
                                    {
                                        // The dictionary is keyed with the OID comparer, so an ID
                                        // returned again replaces its earlier result instead of
                                        // throwing.
                                        result[signResult.ObjectID] = signResult;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion
    }
}
