/*
 * Holds one route point entry from the client, turning its id text into an OID and its
 * waitAllPoints text into an OR-step flag.
 */
using System;
using JalmeZo.Web.Extenders;
using DS;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;

namespace JalmeZo.Web.Routes.Models.Route
{
	public class RouteDataItem
	{
		public String id { get; set; }
		public DS.OID RoutePointOID { get { return Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromFormattedString(id); } }
		public String waitAllPoints { get; set; }
		public bool ORStepInRoutePoints
		{
			get
			{
				bool waitAllPointsBool = false;
				// Null or non-boolean text yields false; "False" in any letter case yields true.
				if (waitAllPoints == null || !Boolean.TryParse(waitAllPoints.ToLower(), out waitAllPointsBool))
				{
					return false;
				}
				return !waitAllPointsBool;
			}
		}
	}
}
