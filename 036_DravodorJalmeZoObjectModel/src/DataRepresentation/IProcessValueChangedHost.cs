/*
 * Receives notice that an attribute's value changed or was deleted, with the attribute given
 * either by its tag or by its name.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation
{
  public interface IProcessValueChangedHost
  {
    void ProcessOIDValueChanged(OID newValue, string attributeName);
    void ProcessStringValueChanged(string value, TPropertyTag attributeTag);
    void ProcessStringValueChanged(string value, string attributeName);
    void ProcessValueChanged<T>(TPropertyTag tag, T oldValue, T newValue);
    void ProcessValueChanged<T>(string attributeName, T oldValue, T newValue);
    /// <summary>
    /// The array overloads require IEquatable&lt;T&gt; elements, so an implementation can compare
    /// the old and new arrays item by item.
    /// </summary>
    void ProcessValueChanged<T>(TPropertyTag tag, T[] oldValue, T[] newValue) where T: IEquatable<T>;
    void ProcessValueChanged<T>(string attributeName, T[] oldValue, T[] newValue) where T: IEquatable<T>;
    void ProcessValueDeleted(TPropertyTag tag);
  }
}
