/*
 * A route wizard page where the user picks route executors (employees, departments, distribution
 * lists, or manually entered addresses) and the arrangement mode for the route points.
 * SelectedExecutors expands distribution lists recursively into their members, removes hidden
 * users, and appends the manual addresses. On validation, the executor IDs are sent to the route
 * manager for a read-access check on the wizard's document; any denied users cancel the step and
 * show a red label with their names. The session is given to the actor control on first show, so
 * settings loading waits for that moment when it is asked for earlier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using String = System.String;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteWizard {
    [System.ComponentModel.ToolboxItem( false )]
    [System.ComponentModel.Browsable( false )]
    public partial class SelectRouteActors : FUIS.Wizard.Page, System.Configuration.IPersistComponentSettings {

        private IRouteWizard _RouteWizard;
        /// <summary>
        /// Set when validation finds users without access, and cleared by any selection change;
        /// while true, the lower panel shows the error text.
        /// </summary>
        private bool _ShowAccessRightsError;
        /// <summary>
        /// OIDs returned by the access check for executors who cannot read the document; null or
        /// empty means no denial.
        /// </summary>
        private DS.OID[] _UsersCanNotRead;
        /// <summary>
        /// Together with the next field, this defers LoadComponentSettings until OnPageShown has
        /// set the control's session.
        /// </summary>
        private bool _PageInitialized;
        private bool _NeedToLoadSettings;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="SelectRouteActors"/>.
        /// </summary>
        public SelectRouteActors( IRouteWizard routeWizard ) {
            _RouteWizard = routeWizard;
            InitializeComponent( );
            RouteActorsControl.SelectionChanged += new EventHandler( RouteActorsControl_SelectionChanged );
            RouteActorsControl.ItemDoubleClicked += new EventHandler( RouteActorsControl_ItemDoubleClicked );
            // The lower panel starts collapsed and is opened only by _UpdateButtonsState when an
            // access error is pending.
            _SplitContainer.Panel2Collapsed = true;
        }

        /// <summary>
        /// A double-click acts as select-and-continue only in single-select mode, and the page
        /// moves on only if the selection yields at least one executor.
        /// </summary>
        private void RouteActorsControl_ItemDoubleClicked( object sender, EventArgs e ) {
            if ( RouteActorsControl.MultiSelect ) {
                return;
                }
            _UpdateButtonsState( );
            if ( Master.NextEnabled ) {
                Master.MoveNext( );
                }
            }
        private void RouteActorsControl_SelectionChanged( object sender, EventArgs e ) {
            _ShowAccessRightsError = false;
            _UpdateButtonsState( );
            }

        /// <summary>
        /// Resets the label and collapses the panel each time. When an error is pending, the panel
        /// is reopened with the radio buttons hidden, so only the red error text shows. Next
        /// depends on SelectedExecutors, which is rebuilt through session calls on each read.
        /// </summary>
        private void _UpdateButtonsState( ) {
            label1.ForeColor = System.Drawing.Color.Black;
            label1.Text = Resource.ArrangerModelPanelText;
            _SplitContainer.Panel2Collapsed = true;
            if ( _ShowAccessRightsError ) {
                _SplitContainer.Panel2Collapsed = false;
                VisibleRadioButton( false );
                FillLabelText( );
                }

            Master.NextEnabled = SelectedExecutors != null && SelectedExecutors.Length > 0;
            }

        private void VisibleRadioButton( bool visible ) {
            _RadioButton_Custom.Visible = visible;
            _RadioButton_Parallel.Visible = visible;
            _RadioButton_Serial.Visible = visible;
            }

        /// <summary>
        /// Display names are joined with ";"; when there are no denied users, the format gets an
        /// empty name list.
        /// </summary>
        private void FillLabelText( ) {
            string names = string.Empty;
            if ( _UsersCanNotRead != null && _UsersCanNotRead.Length > 0 ) {
                string[] namesArray = _RouteWizard.Session.GetObjectsDisplayNames( _UsersCanNotRead );
                names = string.Join( ";", namesArray );
                }
            label1.ForeColor = System.Drawing.Color.Red;
            label1.Text = String.Format( Resource.AccessRightsErrorText, names );
            }

        /// <summary>
        /// The session is assigned only on the first show, when it is still null. A settings load
        /// requested earlier runs now, and the finally block clears the request and marks the page
        /// initialized even if loading throws.
        /// </summary>
        protected override void OnPageShown( Dravodor.FUIS.Wizard.Page.ShowEventArgs e ) {
            base.OnPageShown( e );
            if ( RouteActorsControl.Session == null ) {
                using ( new Dravodor.FUIS.SystemWaitCursor( ) ) {
                    RouteActorsControl.Session = _RouteWizard.Session;
                    if (_NeedToLoadSettings) {
                        try {
                            RouteActorsControl.LoadComponentSettings();
                            }
                        finally {
                            _NeedToLoadSettings = false;
                            _PageInitialized = true;
                            }
                        }
                    _PageInitialized = true;
                    RouteActorsControl.Refresh( );
                    }
                }
            _UpdateButtonsState( );
            }

        /// <summary>
        /// All arranger mode.
        /// </summary>
        public RoutePointArrangeMode ArrangerMode {
            // Serial is checked before Parallel, and Custom is the fallback. Parallel starts
            // checked in the designer.
            get {
                if ( _RadioButton_Serial.Checked ) {
                    return RoutePointArrangeMode.AllPointsSerial;
                    }
                if ( _RadioButton_Parallel.Checked ) {
                    return RoutePointArrangeMode.AllPointsParallel;
                    }
                return RoutePointArrangeMode.AllPointsCustom;
                }
            set {
                switch ( value ) {
                    case RoutePointArrangeMode.AllPointsParallel:
                        _RadioButton_Parallel.Checked = true;
                        break;
                    case RoutePointArrangeMode.AllPointsSerial:
                        _RadioButton_Serial.Checked = true;
                        break;
                    case RoutePointArrangeMode.AllPointsCustom:
                        _RadioButton_Custom.Checked = true;
                        break;
                    // Any other value returns without changing the current choice.
                    default:
                        return;
                    }
                }
            }

        /// <summary>
        /// Selected &amp; driect input route executors.
        /// </summary>
        public RoutePointExecutor[] SelectedExecutors {
            // Each read rebuilds a new array. Selected items are expanded to users, and hidden
            // users are removed after expansion. For example, a group with members A and B, where
            // B is hidden, yields only A. Manual addresses are appended without that filtering.
            get {
                List<RoutePointExecutor> resultExecutors = new List<RoutePointExecutor>( );

                //Users and addresses selected as operation performers &
                //users of selected groups of addresses
                DS.OID[] selectedSelectedActorsOIDs = RouteActorsControl.SelectedItems;
                if ( selectedSelectedActorsOIDs != null && selectedSelectedActorsOIDs.Length > 0 ) {
                    List<DS.OID> selectedHiddenUsers = new List<DS.OID>( RouteActorsControl.HiddenUsers );
                    Dictionary<DS.OID, object> processedGroups = new Dictionary<DS.OID, object>( OID.EqualityComparer.Instance );
                    selectedSelectedActorsOIDs = _GetUsersFromActors( selectedSelectedActorsOIDs, processedGroups ).ToList( )
                        .Subtract( selectedHiddenUsers, OID.EqualityComparer.Instance );
                    if ( selectedSelectedActorsOIDs != null ) {
                        for ( int i = 0; i < selectedSelectedActorsOIDs.Length; i++ ) {
                            RoutePointExecutor executor = new RoutePointExecutor( selectedSelectedActorsOIDs[ i ], _RouteWizard.Session );
                            resultExecutors.Add( executor );
                            }
                        }
                    }

                //Users input manualy
                if ( RouteActorsControl.SelectedAddresses != null ) {
                    for ( int i = 0; i < RouteActorsControl.SelectedAddresses.Length; i++ ) {
                        RoutePointExecutor executor = new RoutePointExecutor( RouteActorsControl.SelectedAddresses[ i ], _RouteWizard.Session );
                        resultExecutors.Add( executor );
                        }
                    }
                return resultExecutors.ToArray( );
                }
            }
        /// <summary>
        /// Sorts the actors by the categories fetched in one call, matched to the input by index.
        /// Employees and departments are kept, distribution lists not yet in processedGroups are
        /// expanded through their Records attribute, and all other actors are dropped. Results are
        /// keyed in dictionaries, so duplicates collapse. The shared processedGroups stops cycles:
        /// if G1 holds U1 and G2, and G2 holds G1 and U2, the walk yields U1 and U2 and skips G1
        /// the second time.
        /// </summary>
        private DS.OID[] _GetUsersFromActors( DS.OID[] selectedActorsOIDs, Dictionary<DS.OID, object> processedGroups ) {
            //Получаем все категории объектов
            ICategoryDescriptionHolder[] categoriesArr = _RouteWizard.Session.CategoriesManager.GetObjectsCategories( selectedActorsOIDs );
            Dictionary<DS.OID, object> groupsDictionary = new Dictionary<DS.OID, object>( OID.EqualityComparer.Instance );
            Dictionary<DS.OID, object> executorsDictionary = new Dictionary<DS.OID, object>( OID.EqualityComparer.Instance );

            //Разделяем объекты
            for ( int i = 0; i < categoriesArr.Length; i++ ) {
                ICategoryDescriptionHolder categoryDescriptionHolder = categoriesArr[ i ];
                DS.OID currentOID = selectedActorsOIDs[ i ];

                if ( categoryDescriptionHolder.IsOrInheritedFrom( Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Category.OID ) ) {
                    executorsDictionary[ currentOID ] = null; //User
                    continue;
                    }

                if ( categoryDescriptionHolder.IsOrInheritedFrom( Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Category.OID ) ) {
                    executorsDictionary[ currentOID ] = null; //Department
                    continue;
                    }

                // A group already processed falls through all three checks and is dropped.
                if ( categoryDescriptionHolder.IsOrInheritedFrom( DistributionList.CategoryOID ) && !processedGroups.ContainsKey( currentOID ) ) {
                    groupsDictionary[ currentOID ] = null; //Group
                    continue;
                    }
                }
            //Получаем содержимое группы
            if ( groupsDictionary.Count > 0 ) {
                DS.OID[] groupsArray = groupsDictionary.GetKeyArray( );
                Dravodor.JalmeZo.ObjectModel.Data.IPropertyValueHolder[][] groupsProperties = _RouteWizard.Session.GetObjectsProperties( groupsArray, new[] { AddressBookFolder.Attributes.Records.Tag } );
                for ( int i = 0; i < groupsArray.Length; i++ ) {
                    // A group whose Records value is missing or does not exist contributes nothing
                    // and is not marked as processed.
                    if ( groupsProperties[ i ] != null && groupsProperties[ i ].Length > 0 && groupsProperties[ i ][ 0 ].Exists ) {
                        DS.OID groupOID = groupsArray[ i ];
                        processedGroups[ groupOID ] = null;

                        DS.OID[] usersFromGroup = _GetUsersFromActors( groupsProperties[ i ][ 0 ].Property.GetMVoidVal( ), processedGroups );
                        executorsDictionary.FillDictionary( usersFromGroup );
                        }
                    }
                }
            //Если запрещено создавать точки маршрута на автора маршрута, то мы их удаляем из результирующей коллекции
            if ( !_RouteWizard.CanCreatePointToMySelf ) {
                executorsDictionary.Remove( _RouteWizard.Session.ActAsUserOID );
                }

            return executorsDictionary.GetKeyArray( );

            }

        /// <summary>
        /// Appends the acting user to the control's hidden list, which SelectedExecutors also
        /// subtracts, when the wizard forbids points addressed to oneself.
        /// </summary>
        private void SelectRouteActors_Load( object sender, EventArgs e ) {
            if ( _RouteWizard != null && !_RouteWizard.CanCreatePointToMySelf ) {
                DS.OID[] hiddenUsers = RouteActorsControl.HiddenUsers;
                Array.Resize( ref hiddenUsers, hiddenUsers.Length + 1 );
                hiddenUsers[ hiddenUsers.Length - 1 ] = _RouteWizard.Session.ActAsUserOID;
                RouteActorsControl.HiddenUsers = hiddenUsers;
                }
            }

        /// <summary>
        /// Before the first show, the request is only recorded; OnPageShown performs it once the
        /// session exists.
        /// </summary>
        public void LoadComponentSettings() {
            if (_PageInitialized) {
                RouteActorsControl.LoadComponentSettings();
                return;
                }
            _NeedToLoadSettings = true;
            }
        public void ResetComponentSettings() {
            RouteActorsControl.ResetComponentSettings();
            }
        public void SaveComponentSettings() {
            RouteActorsControl.SaveComponentSettings();
            }
        public bool SaveSettings {
            get { return RouteActorsControl.SaveSettings; }
            set { RouteActorsControl.SaveSettings = value; }
            }
        public string SettingsKey {
            get { return RouteActorsControl.SettingsKey; }
            set { RouteActorsControl.SettingsKey = value; }
            }

        /// <summary>
        /// Clears earlier error state before checking. Without an IRouteManager4 interface, no
        /// check runs. Without a document object, the method returns before the base validation is
        /// called.
        /// </summary>
        protected override void OnValidatePage( System.ComponentModel.CancelEventArgs e ) {
            _ShowAccessRightsError = false;
            _UsersCanNotRead = null;
            var routeProvider = RouteManager.Interface as IRouteManager4;
            bool isError = false;
            if ( routeProvider != null ) {
                if ( _RouteWizard.DocumentObject == null ) {
                    return;
                    }
                try {
                    var userOids = new List<DS.OID>( );
                    for ( int i = 0; i < SelectedExecutors.Length; i++ ) {
                        RoutePointExecutor executor = SelectedExecutors[ i ];
                        // Empty or unspecified executor IDs are left out of the access check.
                        if ( !DS.OIDExtensions.IsEmptyOrUnspecified( executor.ExecutorID ) ) {
                            userOids.Add( executor.ExecutorID );
                            }
                        }
                    if ( userOids.Count > 0 ) {
                        _UsersCanNotRead = routeProvider.CheckAccessRights( _RouteWizard.DocumentObject.Id, userOids.ToArray( ) );
                        }
                    }
                catch ( omg.org.CORBA.BAD_OPERATION ) {
                    }
                // A swallowed BAD_OPERATION leaves the result null, which counts as no denial.
                if ( _UsersCanNotRead != null && _UsersCanNotRead.Length > 0 ) {
                    isError = true;
                    }
                }

            // Cancelling keeps the wizard on this page, and the refresh then shows the names of
            // the denied users.
            if ( isError ) {
                e.Cancel = true;
                _ShowAccessRightsError = true;
                _UpdateButtonsState( );
                }
            base.OnValidatePage( e );
            }

        ObjectModel.Data.ExternalModules.InterfaceHolder<IRouteManager> _RouteManager;
        /// <summary>
        /// The holder is created on the first read from the wizard session and then cached, so
        /// later session changes do not reach it.
        /// </summary>
        public InterfaceHolder<IRouteManager> RouteManager {
            get {
                if ( _RouteManager == null ) {
                    _RouteManager = new InterfaceHolder<IRouteManager>(
                        _RouteWizard.Session,
                        "Business logic",
                        typeof( IRouteManager ).FullName );
                    }
                return _RouteManager;
                }
            }
        }
    }
