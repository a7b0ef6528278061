using System;
using System.Text;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.RDB.QueryBuilder
{
	public partial class TableQuery
	{
		/// <summary>
		/// Compares the values of two properties of the same object: an EXISTS over the value
		/// tables of both tags joined on the object, with the relop between the two values.
		/// </summary>
		private void _BuildComparePropertiesRestriction ( object [] restriction, StringBuilder builder, string containerName )
		{
			if ( restriction.Length != 1 )
				throw new ApplicationException ( Resource.ArraySize_1 );

			DS.ComparePropertiesRestriction compareRestriction;
			DS.OID propertyUserOID = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.DefaultUserOID;
			if ( restriction [ 0 ] is Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyRestriction )
			{
				var userCompareRestriction = (Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyRestriction)restriction [ 0 ];
				compareRestriction = (DS.ComparePropertiesRestriction)userCompareRestriction.Restriction;
				propertyUserOID = userCompareRestriction.UserOID;
			}
			else
			{
				compareRestriction = (DS.ComparePropertiesRestriction)restriction [ 0 ];
				if ( PropertyTag.IsMUFlagSet ( compareRestriction.PropertyTag1.Type ) || PropertyTag.IsMUFlagSet ( compareRestriction.PropertyTag2.Type ) )
					propertyUserOID = _CurrentUserOID;
			}

			builder.AppendFormat ( "EXISTS (SELECT 1 FROM {0} V1, {1} V2 WHERE V1.OBJECTS_ID = {4} AND V1.TAGID = {2} AND V2.OBJECTS_ID = {4} AND V2.TAGID = {3} AND V1.VALUE {5} V2.VALUE",
				PropertyTagTypeToTableName ( compareRestriction.PropertyTag1.Type ), PropertyTagTypeToTableName ( compareRestriction.PropertyTag2.Type ),
				PropertyTag.ToInt32 ( compareRestriction.PropertyTag1 ), PropertyTag.ToInt32 ( compareRestriction.PropertyTag2 ),
				containerName, _QueryBuilderSite.PropertyRelopToString ( compareRestriction.relop ) );

			// As for the other value restrictions, OID-typed tags are not filtered by user.
			if ( PropertyTag.TypeRemoveFlags ( compareRestriction.PropertyTag1.Type ) != (int)DS.PropertyValueType.typeOID )
				builder.AppendFormat ( " AND V1.OBJECTS_USER_ID = {0}", OIDToReplacedID ( OID.ToString ( propertyUserOID ) ) );
			if ( PropertyTag.TypeRemoveFlags ( compareRestriction.PropertyTag2.Type ) != (int)DS.PropertyValueType.typeOID )
				builder.AppendFormat ( " AND V2.OBJECTS_USER_ID = {0}", OIDToReplacedID ( OID.ToString ( propertyUserOID ) ) );
			builder.Append ( ")" );
		}
	}
}
