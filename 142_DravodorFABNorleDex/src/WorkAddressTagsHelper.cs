/*
 * Gets and caches the property tags for the seven work-address named properties. On the first read
 * of NamedTags, it asks the session's MAPI messaging for the IDs of these names and has them
 * created if they are missing. It throws if any tag comes back empty, then sets each tag's type
 * from its property definition. Later reads return the same cached array.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using System;

namespace Dravodor.FAB.NorleDex
{
  /// <summary>
  /// Класс-помощник для работы с теэгами "Рабочего" адреса.
  /// </summary>
  internal class WorkAddressTagsHelper
  {
    /// <summary>
    /// Null until the first successful read of NamedTags; after that it holds the seven tags in the
    /// order of the names.
    /// </summary>
    private TPropertyTag[] _NamedTags;

    public WorkAddressTagsHelper(ISession session)
    {
      this.Session = session;
    }

    /// <summary>
    /// Сессия сервера.
    /// </summary>
    public ISession Session { get; protected set; }

    /// <summary>
    /// Тэги.
    /// </summary>
    public TPropertyTag[] NamedTags
    {
      get
      {
        if (_NamedTags == null)
        {
          // The order matters: the type assignments below address the tags by position 0 to 6.
          var namedPropertys = new []{UserAddress.NamedProperties.PidLidWorkAddressCity.MAPIName,
                                   UserAddress.NamedProperties.PidLidWorkAddressState.MAPIName,
                                   UserAddress.NamedProperties.PidLidWorkAddressCountry.MAPIName,
                                   UserAddress.NamedProperties.PidLidWorkAddressPostalCode.MAPIName,
                                   UserAddress.NamedProperties.PidLidWorkAddressStreet.MAPIName,
                                   UserAddress.NamedProperties.PidLidWorkAddress.MAPIName,
                                   UserAddress.NamedProperties.PidLidPostalAddressId.MAPIName
                                  };
          
          // MAPI_CREATE has the named properties registered if they do not exist yet, so
          // IDs are obtained even on first use.
          var properties = Session.MessagingManager.MAPIMessaging.GetIDsFromNames(GetIDsFromNamesFlags.MAPI_NONE | GetIDsFromNamesFlags.MAPI_CREATE, namedPropertys);
          
          // Throws if any name gives an empty tag. Nothing is cached then, so the next read tries
          // again.
          if (!Array.TrueForAll(properties, t => !PropertyTag.IsEmpty(t)))
          {
            throw new InvalidOperationException("Cannot obtain named prperties!");
          }
          
          var namedTags = new TPropertyTag[properties.Length]; 
          for (var index = 0; index < properties.Length; index++)
          {
            namedTags[index] = properties[index];
          }
          
          // Each type is set by position to match the name order above. Changing the order of one
          // list without the other would give a tag the wrong type.
          namedTags[0].Type = UserAddress.NamedProperties.PidLidWorkAddressCity.Type;
          namedTags[1].Type = UserAddress.NamedProperties.PidLidWorkAddressState.Type;
          namedTags[2].Type = UserAddress.NamedProperties.PidLidWorkAddressCountry.Type;
          namedTags[3].Type = UserAddress.NamedProperties.PidLidWorkAddressPostalCode.Type;
          namedTags[4].Type = UserAddress.NamedProperties.PidLidWorkAddressStreet.Type;
          namedTags[5].Type = UserAddress.NamedProperties.PidLidWorkAddress.Type;
          namedTags[6].Type = UserAddress.NamedProperties.PidLidPostalAddressId.Type;
          // Stored only after every type is set, so a partly built array is never cached.
          _NamedTags = namedTags;
        }
        return _NamedTags;
      }
    }
  }
}
