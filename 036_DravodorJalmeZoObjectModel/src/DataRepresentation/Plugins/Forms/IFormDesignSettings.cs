/*
 * Field settings for form design, in personal or public variants, with a switch for showing the
 * personal ones and a call that saves them.
 */
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettings;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
  public interface IFormDesignSettings
  {
    IFieldSettingsCollection FieldSettings { get; }
    bool ShowPersonalSettings { get; set; }
    void SaveFieldSettings();
    bool IsPersonalSettingsExist { get; }
    bool IsPublicSettingsExist { get; }
  }
}
