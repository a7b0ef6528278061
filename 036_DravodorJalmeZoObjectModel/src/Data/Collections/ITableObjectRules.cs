/*
 * A list of table object rules that also exposes its contents as a plain Rules array.
 */
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ObjectModel.Data.Collections
{
  public interface ITableObjectRules : IList<TableObjectRule>
  {
    TableObjectRule[] Rules { get; }
  }
}
