/*
 * Flag bits for where a form can appear; each member is a single bit, and All, 65535, sets all
 * sixteen low bits.
 */
using System;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
  [Flags]
  public enum FormContext
  {
    Inplace = 1,
    Window = 2048,
    InplaceContainer = 2,
    Hidden = 4096,
    ReportProvider = 16,
    SelectionProvider = 4,
    SettingsProvider = 8192,
    Wizard = 16384,
    All = 65535
  }
}
