using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.UserSettings;
using Dravodor.JalmeZo.ApplicationServer.UserSettings.Route;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Library;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.EDMS.Plugins.Data.Routes.Notification
{
  /// <summary>
  /// Caches the notification state set on one route point and the library-wide notification
  /// settings, which are read at most once per instance.
  /// </summary>
  public class PointNotifactionHelper
  {
    protected readonly IObjectHolder _RoutePoint;
    protected NotifyPointClosedType? _NotifyPointClosed;
    private bool _NotifyPointStateDirty;
    private bool _SettingsLoaded;
    private bool _DefaultEnableNotificationsByRoutePoints;
    private bool _DisableNotificationsFeature;
    private object _LockRoot = new object();

    public PointNotifactionHelper(IObjectHolder routePoint)
    {
      _RoutePoint = routePoint;
    }

    /// <summary>
    /// When the settings read returns null, the loaded flag stays false, so each later property
    /// access asks the server again and the fields keep their previous values.
    /// </summary>
    private void _LoadSettings()
    {
      lock (_LockRoot)
      {
        if ( _SettingsLoaded )
          return;
      }

      lock (_LockRoot)
      {
        if ( _SettingsLoaded )
          return;

        // The indexes used below follow the order of _SETTINGS_TAGS: index 0 is the default-enable
        // flag and index 1 is the feature-off flag.
        var settings = _RoutePoint.Session.GetObjectProperties( Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Library.Schema.Library.Objects.LibraryOID, _SETTINGS_TAGS );
        if ( settings == null )
          return;

        // defaults in case they weren't set or not available
        _DefaultEnableNotificationsByRoutePoints = false;
        _DisableNotificationsFeature = false;

        var o1 = settings[ 0 ];
        if ( o1 != null && o1.Exists )
          _DefaultEnableNotificationsByRoutePoints = o1.Property.GetbVal();

        var o2 = settings[ 1 ];
        if ( o2 != null && o2.Exists )
          _DisableNotificationsFeature = o2.Property.GetbVal();

        _SettingsLoaded = true;
      }
    }

    /// <summary>
    /// The order here must match settings[0] and settings[1] in _LoadSettings; reordering swaps the
    /// two settings.
    /// </summary>
    private static readonly DS.TPropertyTag[] _SETTINGS_TAGS = new[]
                                                 {
                                                   Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Notifications.RoutePointNotificationSettings.Attributes.EnableNotificationsByRoutePoints
                                                     .Tag,
                                                   Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Notifications.RoutePointNotificationSettings.Attributes
                                                     .DisableNotificationsByRoutePointsFeature.Tag
                                                 };

    public virtual NotifyPointClosedType NotifactionState
    {
      get
      {
        // remembered locally?
        if ( _NotifyPointClosed.HasValue )
          return _NotifyPointClosed.Value;

        // get from the object on server
        var notifyFlag = _RoutePoint[ PropertyTags.EDMS_Routes_BasePoint.PointClosedNotification ];
        // A missing or false closed-notification flag means None, whatever NotificationMode
        // holds.
        if ( !notifyFlag.Exists || !notifyFlag.BoolValue )
          return NotifyPointClosedType.None;

        var reminderType = _RoutePoint[ PropertyTags.EDMS_Routes_BasePoint.NotificationMode ];
        // With the flag on, a missing mode means All, true means Agree and false means NotAgree;
        // the setter writes these same three encodings.
        if ( !reminderType.Exists )
          return NotifyPointClosedType.All;

        // Only a value assigned through the setter is cached; server reads are repeated on every
        // get.
        return (reminderType.BoolValue ? NotifyPointClosedType.Agree : NotifyPointClosedType.NotAgree ); 
      }
      set 
      {
        // remember the value, so it can be retrieved without roundtrip
        _NotifyPointClosed = value;

        if ( value == NotifyPointClosedType.None )
        {
          // if none, the flag is false
          _RoutePoint[ PropertyTags.EDMS_Routes_BasePoint.PointClosedNotification ].BoolValue = false;
          return; 
        }

        // set the notify flag anyway becuse other options eans notification is always allowed at least sometine
       _RoutePoint[ PropertyTags.EDMS_Routes_BasePoint.PointClosedNotification ].BoolValue = true;

        // delete the reminder setting if required (all) - nothing more to be set
        if ( value == NotifyPointClosedType.All )
        {
          // All is stored as the absence of a mode value, so the getter can tell it apart
          // from Agree and NotAgree.
          _RoutePoint[ PropertyTags.EDMS_Routes_BasePoint.NotificationMode ].DeleteValue();
          return;
        }

        // set reminder type setting (agree or not agree), these two map directly starting from 1
        _RoutePoint[ PropertyTags.EDMS_Routes_BasePoint.NotificationMode ].BoolValue = ((int) value & 1) == 1; 

      }
    }

    public bool DefaultEnableNotificationsByRoutePoints
    {
      get
      {
        _LoadSettings();
        return _DefaultEnableNotificationsByRoutePoints;
      }
    }
    public bool DisableNotificationsFeature
    {
      get
      {
        _LoadSettings();
        return _DisableNotificationsFeature;
      }
    }

    /// <summary>
    /// Reloads the user's settings from the server and returns the stored route-point preference;
    /// this instance's cached state is left unchanged.
    /// </summary>
    public NotifyPointClosedType LoadSettings()
    {
      var usm = _RoutePoint.Session.UserSettingsManager;
      usm.LoadSettings();

      return usm.Settings.RoutePoint.NotifyPointClosed;
    }

    public void ResetSettings()
    {
      var usm = _RoutePoint.Session.UserSettingsManager;
      usm.Settings.RoutePoint = new RoutePointSettings();
      usm.Settings.RoutePoint.ResetDirty();
    }

    /// <summary>
    /// Writes only after SetSettingsDirty(true); the getter is used, so a state set earlier is
    /// saved without a server round trip.
    /// </summary>
    public void SaveSettings()
    {
      if ( !_NotifyPointStateDirty )
        return;

      var usm = _RoutePoint.Session.UserSettingsManager;
      usm.Settings.RoutePoint.NotifyPointClosed = NotifactionState;
      usm.SaveSettings();

      _NotifyPointStateDirty = false;
    }

    public void SetSettingsDirty(bool dirty)
    {
      _NotifyPointStateDirty = dirty;
    }
  }
}
