using System;
using System.Diagnostics;
using System.Threading;

namespace Dravodor.JalmeZo.ApplicationServer.Connection
{
    internal static class OriginSupplier
    {
        /// <summary>
        /// Invokes call of method UserSession.put_Origin
        /// </summary>
        /// <param name="userSession">The reference to remote object</param>
        public static void SupplyOrigin(FD.IUserSession userSession)
        {
            ISession session = userSession as ISession;
            // Sessions whose stub does not implement ISession are left untagged.
            if (session == null)
                return;

            //build the origin string
            Thread thread = Thread.CurrentThread;
            String origin;
            using (Process process = Process.GetCurrentProcess())
            {
                origin = String.Format
                (
                    "fdorg://{0}/{1}({2}):{3}/{4}:{5}",
                    Environment.MachineName,
                    process.MainModule.ModuleName,
                    process.MainModule.FileVersionInfo.ProductVersion,
                    process.Id,
                    thread.Name ?? String.Empty,
                    thread.ManagedThreadId
                );
            }
            // A failed assignment is only traced, so it does not abort the caller's connection.
            try
            {
                session.Origin = origin;
            }
            catch (Exception ex)
            {
                TraceSource.Instance.TraceError(ex.ToString());
            }
        }
    }
}
