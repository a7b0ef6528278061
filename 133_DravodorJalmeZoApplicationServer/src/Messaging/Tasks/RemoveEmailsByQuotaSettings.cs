/*
 * Holds the per-folder message-count limits for Inbox and Sent folders, read from the quota
 * storage object. The constructor loads them at once through Reload, and Reload can be called
 * again to refresh them. A limit whose property is absent is reported as 0.
 */
using System;

using DS;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Quotas;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Tasks
{
  internal class RemoveEmailsByQuotaSettings : IRemoveEmailsByQuotaSettings
  {
    #region [ Public Methods ]

    /// <summary>
    /// Throws for a null data manager, then loads the limits immediately, so a new instance always
    /// holds current values.
    /// </summary>
    public RemoveEmailsByQuotaSettings(IObjectDataManager obj)
    {
      if (obj == null)
        throw new ArgumentNullException("IObjectDataManager obj");

      _Obj = obj;

      Reload();
    }

    #endregion [ Public Methods ]

    #region [ Public Properties ]

    public int InboxFolderMaximumMessages
    {
      get;
      protected set;
    }

    public int SentFolderMaximumMessages
    {
      get;
      protected set;
    }

    #endregion [ Public Properties ]

    #region [ Private Methods ]

    /// <summary>
    /// Both limits are reset to 0 before reading, so a quota removed from storage reads as 0 after
    /// reload. The result array is expected to follow the request order: 0 Inbox, 1 Sent; each
    /// value is taken only when its tag matches exactly.
    /// </summary>
    public void Reload()
    {
      ObjectProperty[] props =
      _Obj.GetProperties(QuotaStorage.Objects.QuotaStorageOID,
                         new[]
                         {
                           EmailAmountQuota.Attributes.InboxMaximumAmount.Tag,
                           EmailAmountQuota.Attributes.SentMaximumAmount.Tag
                         }
                         );

      InboxFolderMaximumMessages = 0;
      SentFolderMaximumMessages = 0;

      if (props[0].PropertyTag.IsEquals(EmailAmountQuota.Attributes.InboxMaximumAmount.Tag))
      {
        InboxFolderMaximumMessages = props[0].Value.GetlVal();
      }
      if (props[1].PropertyTag.IsEquals(EmailAmountQuota.Attributes.SentMaximumAmount.Tag))
      {
        SentFolderMaximumMessages = props[1].Value.GetlVal();
      }
    }
    #endregion [ Private Methods ]

    #region [ Private Fields ]
    private IObjectDataManager _Obj;
    private object _LockRoot = new object(); 
    #endregion [ Private Fields ]

  }
}
