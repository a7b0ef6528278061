/*
 * Starts or stops the W3SVC Windows service and blocks until it reaches the target state. Both
 * operations first wait out any pending transition, then act only from a state where the action
 * applies. Start handles Stopped or Paused, Stop handles Running or Paused, and any other state is
 * left unchanged.
 */
using System.ServiceProcess;
using System.Threading;

namespace Dravodor.JalmeZo.IISConfigurator
{
    public class IISService
    {
        public static void Start()
        {
            using (ServiceController iisService = new ServiceController("W3SVC"))
            {
                _WaitPending(iisService);

                if (iisService.Status == ServiceControllerStatus.Stopped)
                {
                    iisService.Start();
                    // WaitForStatus is called without a timeout, so this blocks until the service
                    // actually reports Running.
                    iisService.WaitForStatus(ServiceControllerStatus.Running);
                }
                else if (iisService.Status == ServiceControllerStatus.Paused)
                {
                    iisService.Continue();
                    iisService.WaitForStatus(ServiceControllerStatus.Running);
                }

                iisService.Close();
            }
        }

        public static void Stop()
        {
            using (ServiceController iisService = new ServiceController("W3SVC"))
            {
                _WaitPending(iisService);

                if (iisService.Status == ServiceControllerStatus.Running ||
                    iisService.Status == ServiceControllerStatus.Paused)
                {
                    iisService.Stop();
                    iisService.WaitForStatus(ServiceControllerStatus.Stopped);
                }

                iisService.Close();
            }
        }

        private static void _WaitPending(ServiceController iisService)
        {
            // Status is a cached snapshot, so Refresh is needed before each check; the loop polls
            // every 100 ms until no pending state remains.
            iisService.Refresh();

            while (iisService.Status == ServiceControllerStatus.ContinuePending ||
                iisService.Status == ServiceControllerStatus.PausePending ||
                iisService.Status == ServiceControllerStatus.StartPending ||
                iisService.Status == ServiceControllerStatus.StopPending)
            {
                Thread.Sleep(100);
                iisService.Refresh();
            }
        }
    }
}
