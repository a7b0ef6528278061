/*
 * Gets or sets the OID of the user group used as a selection filter.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation
{
  public interface ISelectionProviderFilterByUserGroup
  {
    OID UserGroupFilter { get; set; }
  }
}
