/*
 * Builds the revision text for a route point: the localized Revision label followed by the point's
 * executor report or, failing that, its content. Both properties are read in one request and each
 * returned slot's tag is checked before its value is used. If neither property comes back, only
 * the label is returned, and a null property result gives an empty string.
 */
using System;
using BR = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ExternalModules.EDMS;
using Dravodor.JalmeZo.ObjectModel.Data;


namespace Dravodor.JalmeZo.EDMS.Plugins.Data.Routes
{
	public class RouteRevisionHelper
	{
		private DS.OID _PointForRevisionOID;
		private IJalmeZoSession _JalmeZoSession;

		public RouteRevisionHelper(IJalmeZoSession jalmeZoSession, DS.OID pointForRevisionOID)
		{
			this._JalmeZoSession = jalmeZoSession;
			this._PointForRevisionOID = pointForRevisionOID;
		}

		public string RevisionContent
		{
			get
			{
				var srcPointProps = _JalmeZoSession.ObjectDataManager.GetProperties(_PointForRevisionOID,
					new DS.TPropertyTag[]
					    {
					        BR.Schema.RoutePoint.Attributes.Content.Tag,
					        Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.EDMS_Routes_ExecutionPoint.EDMS_FIELD_EXECUTOR_REPORT
					    });

				if(srcPointProps == null)
					return string.Empty;

				string content = string.Empty;

				// The executor report is checked first, so when both properties come back it is
				// used and the content is not.
				if(srcPointProps[1].PropertyTag.Equals(
				Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.EDMS_Routes_ExecutionPoint.EDMS_FIELD_EXECUTOR_REPORT))
				{
					content = srcPointProps[1].Value.GetstrVal();
				}
				else if(srcPointProps[0].PropertyTag.Equals(
				BR.Schema.RoutePoint.Attributes.Content.Tag))
				{
					content = srcPointProps[0].Value.GetstrVal();
				}
				else
				{
					return Resources.Revision;
				}

				return string.Format("{0}: {1}", Resources.Revision, content);
			}
		}
	}
}
