/*
 * Exposes a dictionary of modified property values, keyed by string.
 */
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation
{
  public interface IModifiedPropertiesHost
  {
    Dictionary<string, object> ModifiedProperties { get; }
  }
}
