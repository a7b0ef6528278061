/*
 * Delegate type for handlers that take a sender and BeforeInstallFormEventArgs.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
  public delegate void BeforeInstallFormEventHandler(object sender, BeforeInstallFormEventArgs e);
}
