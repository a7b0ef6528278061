/*
 * Wizard action page that updates each selected actor through the business logic interface and
 * reports progress. The constructor takes the session and the selected actors from the route
 * wizard, and builds an interface holder for the business logic. Perform fetches display names for
 * all actors. For each actor it then sets the progress description, calls UpdateEmployee and adds
 * an equal share of 100 to the progress. The transaction methods do nothing.
 */
using System;
using Dravodor.JalmeZo.BusinessLogic;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes;
using Dravodor.FUIS.Wizard;
using Dravodor.FUIS.Wizard.Blocks;

namespace Dravodor.JalmeZo.ViewUpdater.Plugin.Wizard.Pages
{
    public partial class ProgressPage : ActionsPage, IAction
    {
        #region Constants
        protected const string BusinessLogicInterfaceName = "Business logic 2";
        #endregion
        #region Attributes
        private IJalmeZoSession _sessionJalmeZo;
        private InterfaceHolder<IBusinessLogic2> interfaceHolder;
        private DS.OID[] _SeletedActors;
        private double progressStep = 100d;

        #endregion Attributes

        #region Constructors
        public ProgressPage(IRouteWizard routeWizard)
        {
            // The route wizard must also implement IRouteDesigner, or this cast throws.
            var routeDesigner = ((IRouteDesigner)routeWizard);
            _sessionJalmeZo = routeDesigner.Session;
            SelectedActors = routeWizard.SelectedActors;

            InitializeComponent();
            interfaceHolder =
                new InterfaceHolder<IBusinessLogic2>(
                    _sessionJalmeZo,
                    "Business logic",
                    BusinessLogicInterfaceName
                );
        }

        #endregion Constructors

        #region Properties
        public DS.OID[] SelectedActors
        {
            get { return _SeletedActors; }
            set { _SeletedActors = value; }
        }

        public string Description
        {
            get { return Resource.DescriptionAction; }
        }
        #endregion Properties

        #region Methods
        public void BeginTransaction()
        {
        }

        public void Perform(FUIS.ActionProgress.INotificatable actionProgressNotificatable)
        {
            int i = 0;
            int SelectedActorsLength = SelectedActors.Length;
            if (SelectedActorsLength != 0)
            {
                // The 100 is split evenly, so with 4 actors each step adds 25. With zero actors
                // the loop never runs, so the default step is never added.
                progressStep = 100d / SelectedActorsLength;
            }

            // Names are fetched in one call and indexed in step with the actor array to build the
            // progress text.
            string[] aobjectDisplayNames = _sessionJalmeZo.Session.ObjectDataManager.GetObjectDisplayNames(_SeletedActors);

            for (; i != SelectedActorsLength; ++i)
            {

                actionProgressNotificatable.Description = String.Format(Resource.DescriptionProgress, aobjectDisplayNames[i]);
                interfaceHolder.Interface.EmployeeManagement.UpdateEmployee(_SeletedActors[i]);

                actionProgressNotificatable.Progress += progressStep;
            }
        }

        public void CommitTransaction()
        {
        }

        public void RollbackTransaction()
        {
        }

        #endregion Methods
    }
}
