/*
 * Attaches points to a route in the object data store and fills in their link properties. Each
 * point gets the route and the linked document, and the validator's user becomes the author when a
 * point has no author value of the expected type. Properties are read and collected per point,
 * then written in one batch through SetPropsAndVerify.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
   class PointsValidator
   {
      private DS.OID _UserID;
      private IObjectDataManager _Obj;
      public PointsValidator( DS.OID userID, IObjectDataManager obj )
      {
         _UserID = userID;
         // The user OID is stored unchecked, while a null data manager is rejected at
         // construction.
         _Obj = obj ?? throw new ArgumentNullException( "obj" );
      }// ctor

      public void ValidatePoints( DS.OID routeOID, DS.OID documentOID, DS.OID[] routePointOIDs )
      {
         _Obj.AddChildren( routeOID, Schema.Route.Attributes.RoutePoints.Tag, routePointOIDs );
         // The result is read by the same index as routePointOIDs, so it is expected to hold one
         // entry per OID in the same order.
         var props = _Obj.GetProperties( routePointOIDs, new[] { Schema.RoutePoint.Attributes.Author.Tag } );

         Dictionary<DS.OID, ObjectPropertyList> toAdd = new Dictionary<DS.OID, ObjectPropertyList>( OID.EqualityComparer.Instance );
         for ( int i = 0; i < props.Length; i++ )
         {
            AddProps.AddProp( toAdd, routePointOIDs[i],
                ObjectPropertyBuilder.Create( routeOID, Schema.RoutePoint.Attributes.Route.Tag ),
                ObjectPropertyBuilder.Create( documentOID, Schema.RoutePoint.Attributes.LinkedDocument.Tag ) );
            // A missing property list, or a first value whose discriminator differs from the
            // Author tag's type, counts as no author, so the current user is set. An existing
            // author of the right type is left untouched.
            if ( props[i] == null || props[i][0].Value.Discriminator != Schema.RoutePoint.Attributes.Author.Tag.Type )
               AddProps.AddProp( toAdd, routePointOIDs[i],
                   ObjectPropertyBuilder.Create( _UserID, Schema.RoutePoint.Attributes.Author.Tag ) );
         }
         var setter = new SetPropsAndVerify( _Obj );
         setter.SetPropsAndVerifyResultEx( toAdd ); 
      }
   }
}
