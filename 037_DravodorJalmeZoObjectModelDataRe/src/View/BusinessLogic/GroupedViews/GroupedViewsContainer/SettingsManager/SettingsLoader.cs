using System.Xml.Serialization;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.GroupedViews.Scheme.GrouppedViewContainer.Attributes;
using Dravodor.JalmeZo.ObjectModel.Data;
using System.IO;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.GroupedViews.GroupedViewsContainer.SettingsManager
{
  using Settings = Dravodor.JalmeZo.ExternalModules.BusinessLogic.GroupedViews.Scheme.GrouppedViewContainer.Attributes.Settings;
  public class SettingsLoader
  {
    /// <summary>
    /// One serializer instance is reused, and every read and write is serialized through
    /// lockObject.
    /// </summary>
    static XmlSerializer _XmlSerializer = new XmlSerializer(typeof(ItemsCollection));

    public static void SaveToObjectHolder(IObjectHolder objectHolder, ItemsCollection itemDescriptorCollection)
    {
      using (var stream = objectHolder[Settings.Tag].OpenStream(BinaryStreamAccessMode.ReadAndWrite, true))
      {
        // The stream is rewritten from the start and then cut to the written length, so a shorter
        // XML leaves no tail of the old content.
        stream.Position = 0;
        SaveToStream(itemDescriptorCollection, stream);
        stream.SetLength(stream.Position);
      }
    }

    public static ItemsCollection LoadFromObjectHolder(IObjectHolder objectHolder)
    {
      // Returns null when no settings have been stored yet; callers must handle that.
      if (!objectHolder[Settings.Tag].Exists)
        return null;
      using (var stream = objectHolder[Settings.Tag].OpenStream(BinaryStreamAccessMode.Read, true))
      {
        return LoadFromStream(stream);
      }
    }

    static object lockObject = new object();
    public static ItemsCollection LoadFromStream(Stream stream)
    {
      lock (lockObject)
      {
        return _XmlSerializer.Deserialize(stream) as ItemsCollection;
      }
    }

    public static void SaveToStream(ItemsCollection itemDescriptorCollection, Stream stream)
    {
      lock (lockObject)
      {
        _XmlSerializer.Serialize(stream, itemDescriptorCollection);
      }
    }
  }
}
