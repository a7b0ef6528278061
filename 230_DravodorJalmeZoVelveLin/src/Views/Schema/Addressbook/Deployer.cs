/*
 * Imports the embedded View.xml, named relative to Deployer's namespace, into the session's object
 * data, disposing the stream afterwards.
 */
using System.Reflection;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.IO;

namespace Dravodor.JalmeZo.VelveLin.Views.Schema.Addressbook
{
  internal class Deployer
  {
    public static void Deploy(ISession session)
    {
      using (StreamEx stMessage = new StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream(typeof(Deployer), "View.xml")))
      {
        session.ObjectDataManager.XmlObjectDeployer.Import(
          stMessage, null, true);
      }
    }
  }
}
