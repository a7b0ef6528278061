/*
 * Opens a folder object from its OID string and gives it to a NotificationConfiguratorHelper.
 * Callers use that helper to read whether notification is enabled for the folder and to switch
 * change notification on or off. Disposing this object releases the folder holder.
 */
using System;
using JalmeZo.Web.Extenders;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.NotificationConfigurator;
using Dravodor.TemplateLibrary;

namespace JalmeZo.Web.ObjectContainer.Models.ObjectContainer.Notification
{
  public class FolderNotificationHelper : IDisposable
  {
    private readonly IJalmeZoSession _JalmeZoSession;
    private IObjectHolder _FolderHolder;
    private readonly NotificationConfiguratorHelper _NotificationConfiguratorHelper;

    public FolderNotificationHelper(IJalmeZoSession jalmeZoSession, string folderOID)
    {
      _JalmeZoSession = jalmeZoSession;

      _FolderHolder = _JalmeZoSession.OpenObject(folderOID.ToOID());
      // The configurator works on the same folder holder that this object opened, so both share
      // one open object.
      _NotificationConfiguratorHelper = new NotificationConfiguratorHelper() { FolderHolder = _FolderHolder };
    }

    public bool NotificationForCurrentFolderEnabled => _NotificationConfiguratorHelper.CheckNotificationForCurrentFolder;

    public void ChangesNotification(bool active)
    {
      _NotificationConfiguratorHelper.ChangesNotification(active);
    }

    public void Dispose()
    {
      // Only the folder holder is released here, and the configurator still references it, so
      // calling its members after Dispose goes through a disposed holder.
      Disposable.TryDisposeAndClear(ref _FolderHolder);
    }
  }
}
