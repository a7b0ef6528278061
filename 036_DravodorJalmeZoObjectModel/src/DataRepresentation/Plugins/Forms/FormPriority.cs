/*
 * Priorities used to order forms; MainView is 0, Low is 2000, and Automatic is int.MaxValue.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
  public enum FormPriority
  {
    Automatic = int.MaxValue,
    MainView = 0,
    MainViewLast = 60,
    AboveHigh = 99,
    High = 100,
    BelowHigh = 150,
    AboveNormal = 250,
    Normal = 500,
    BelowNormal = 750,
    Low = 2000
  }
}
