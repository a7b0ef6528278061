/*
 * Sets up the business-logic event manager under the name "Business logic". On construction it
 * removes any subscription still registered under an older fixed name.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Events
{
  using ApplicationServer;

  internal class Manager : ApplicationServer.Utilities.Events.Manager, System.IDisposable
  {
    internal Manager(ApplicationServer.Utilities.SessionHolder serverSessionHolder)
      : base(serverSessionHolder, "Business logic", TraceSources.Main.Instance)
    {
      if (EventManager.IsSubscriptionExist(_OldSubscriptionName))
      {
        EventManager.UnsubscribeFromEvents(_OldSubscriptionName);
      }
    }

    const string _OldSubscriptionName = "BL.Employee data cleaner";
  }
}
