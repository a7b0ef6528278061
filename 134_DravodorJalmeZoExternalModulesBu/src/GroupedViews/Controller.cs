using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.GroupedViews
{
    /// <summary>
    /// Deploys the GroupedViews module.
    /// </summary>
    public class Controller
    {
        #region Properties

        /// <summary>
        /// Session.
        /// </summary>
        private SessionHolder _SessionHolder;

        #endregion



        #region Public

        public Controller(SessionHolder sessionHolder)
        {
            _SessionHolder = sessionHolder;
        }

        /// <summary>
        /// This method is designed for deploying the library application that contains
        /// unchangeble standart objects, necessary for the system to function normally.
        /// </summary>
        /// <param name="serverSessionHolder">Server session holder.</param>
        public static void DeploySchema(SessionHolder serverSessionHolder)
        {
            // The deployer is disposed even if Deploy throws.
            using (Deployer deployer = new Deployer(serverSessionHolder))
            {
                deployer.Deploy();
            }
        }

        #endregion


    }

}
