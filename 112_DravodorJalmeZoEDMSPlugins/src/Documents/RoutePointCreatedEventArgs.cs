/*
 * Carries the created route point as an object holder, set either through the constructor or later
 * through the property.
 */
using DS;
using System;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.EDMS.Plugins.Documents
{
	public class RoutePointCreatedEventArgs : EventArgs
	{
		public RoutePointCreatedEventArgs()
		{
		}

		public RoutePointCreatedEventArgs(IObjectHolder routePoint)
		{
			RoutePoint = routePoint;
		}

		public IObjectHolder RoutePoint { get; set; }
	}
}
