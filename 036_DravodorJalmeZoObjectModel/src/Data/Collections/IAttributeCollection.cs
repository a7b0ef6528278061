using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ObjectModel.Data.Collections
{
  /// <summary>
  /// Attribute list keyed by property tag; it also accepts description holders so callers need not
  /// resolve tags first.
  /// </summary>
  public interface IAttributeCollection : IList<TPropertyTag>
  {
    void Add(params IAttributeDescriptionHolder[] attributeDescriptionHolder);
    void Add(params TPropertyTag[] tags);

    /// <summary>
    /// Add and assign attributes and return information about what tags has been successfully assigned.
    /// All tags that have been changed to differ parameter 'not tags' will be added.
    /// </summary>
    bool[] AssignFrom(params IAttributeDescriptionHolder[] attributeDescriptionHolder);
    void AssignFrom(params TPropertyTag[] tags);

    TPropertyTag[] ToArray();
  }
}
