/*
 * Subclasses the route point notification helper so that setting NotifactionState writes the
 * inherited _NotifyPointClosed field directly, without invoking the base setter, while reading
 * still goes through the base getter. The constructor passes the route point object unchanged to
 * the base class.
 */
using Dravodor.JalmeZo.EDMS.Plugins.Data.Routes.Notification;
using Dravodor.JalmeZo.EDMS.Plugins.Data.Routes;
using Dravodor.JalmeZo.ObjectModel.Data;
using DS;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ApplicationServer.UserSettings.Route;

namespace Dravodor.JalmeZo.EDMS.Plugins.Approval
{
	class PointNotifactionHelper2 : PointNotifactionHelper
	{
		#region .ctor's

		/// <summary>
		/// Создает экземпляр.
		/// </summary>
		/// <param name="routePointObject">Объект вида <see cref="Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Documents.BasePoint"/></param>
		public PointNotifactionHelper2(IObjectHolder routePointObject)
			: base(routePointObject)
		{
		}
		#endregion

		public override NotifyPointClosedType NotifactionState
		{
			get
			{
				return base.NotifactionState;
			}
			set
			{
				this._NotifyPointClosed = value;
			}
		}

	}
}
