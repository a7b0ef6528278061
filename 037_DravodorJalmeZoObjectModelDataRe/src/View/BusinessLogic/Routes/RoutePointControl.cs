/*
 * Edits a route point object inside a property form and runs its route actions. Init wraps the
 * bound object in a RoutePointHolder. Most getters read from that holder, while setters store
 * pending edits in ModifiedProperties or go through ProcessValueChanged and ProcessValueDeleted.
 * ActionPerform sends toolbar actions for closing the point, starting the route, revision and
 * security settings to their handlers. Closing the point and starting the route both first save a
 * dirty container through ObjectSite, then act on the holder or the route manager, then call
 * SaveCompleted to reset the dirty state and reload the holder. The deferred saver and closer are
 * cached in the object holder's AdvancedInterfaces under two constant keys, so controls bound to
 * the same holder reuse one instance of each.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.FUIS;
using Dravodor.FUIS.Controls.AdditionalInformation;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Form;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteProtector;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.SettingSecurityForRouteAndPointForm;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using Dravodor.TemplateLibrary;
using DS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes
{
    /// <summary>
    /// Control to manage routepoint object.
    /// </summary>
    [ToolboxItem(false)]
    [Browsable(false)]
    public class RoutePointControl : BasePropertiesControl, IRoutePointControl
    {
        #region Fields

        /// <summary>
        /// Delete action found in the toolbar on install. It stays hidden while this control is
        /// installed and gets its earlier visibility back in Shutdown.
        /// </summary>
        private IAction _ActionDelete;

        /// <summary>
        /// Visibility the delete action had just before InstallInContainerComplete hid it; Shutdown
        /// writes this value back.
        /// </summary>
        private bool _ActionDeleteVisibilityStatus;

        /// <summary>
        /// Route point data holder.
        /// </summary>
        protected RoutePointHolder _RoutePointHolder;

        /// <summary>
        /// Indicates whether the point is being closed.
        /// </summary>
        protected bool _ClosingPoint;

        /// <summary>
        /// Warning control helper.
        /// </summary>
        protected AdditionalInformationControlHelper _WarningControlHelper;

        /// <summary>
        /// Text shown in the warning strip. It is written through WarningMessage, which refreshes
        /// the strip, and Shutdown sets it to null.
        /// </summary>
        private string _WarningMessage;

        private IRoutePointControl _ParentPointForm;

        /// <summary>
        /// Form manager, either borrowed from a browser context form or created by this control.
        /// _DisposeFormManager records which case applies and so whether QueryShutdown must shut it
        /// down.
        /// </summary>
        private IFormManager _FormManager;

        /// <summary>
        /// Designer component container; Dispose disposes it when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="RoutePointControl"/> class.
        /// </summary>
        public RoutePointControl()
        {
            // Only sets autoscaling, double buffering and the control name. Route data is bound
            // later, when Init creates the RoutePointHolder, so the route getters throw or fail
            // until then.
            InitializeComponent();
        }

        #region Static and constant members

        #region Constant deffered saver & closer names

        /// <summary>
        /// Objects holder advanced interface implementation key for deffered saver.
        /// </summary>
        public const string ROUTE_POINT_DEFFERED_SAVER = @"RoutePointDefferedSaver";

        /// <summary>
        /// Objects holder advanced interface implementation key for deffered closer.
        /// </summary>
        public const string ROUTE_POINT_DEFFERED_CLOSER = @"RoutePointDefferedCloser";

        #endregion

        #endregion

        #region Closing Point and Close Point logic

        #region Additional actions: Setting up security in point and route

        /// <summary>
        /// Handler for ActionSettingUpSecurity, called from ActionPerform; the action is visible
        /// only while the route is inactive, the point is open and the user may change route
        /// security.
        /// </summary>
        private void ActionSettingUpSecurity_Perform()
        {
            this._EditSettingSecurityForRouteAndPoint();
        }

        private void _EditSettingSecurityForRouteAndPoint()
        {
            // The helper is seeded with the current forbidden attribute list, with a pending
            // unsaved edit taking precedence over the stored value, so reopening the dialog before
            // saving shows the user's last choice.
            var protHelper = new RoutePointProtectorHelper(this.ObjectHolder.Session,
                                                           this._LoadCurrentAttributesForbiddenForModification());

            using (SettingSecurityForRouteAndPointForm.SettingSecurityForRouteAndPointForm settingSecurityForRouteAndPointForm = new SettingSecurityForRouteAndPointForm.SettingSecurityForRouteAndPointForm(protHelper.RouteProtectorHolder))
            {
                settingSecurityForRouteAndPointForm.Text = Resources.SettingUpSecurityForPointText;
                // ShowDialog is modal and blocks until the user closes the dialog; only an OK
                // result writes anything back, so cancelling leaves both pending edits and the
                // stored value untouched.
                DialogResult drState = settingSecurityForRouteAndPointForm.ShowDialog();
                if (drState == DialogResult.OK)
                {
                    // The list is read back from the helper's holder, which the dialog edited; it
                    // can be null, which the save method turns into deleting the attribute.
                    string[] attributesForbiddenForModification = protHelper.RouteProtectorHolder.AttributesForbiddenForModification;
                    this._SaveCurrentAttributesForbiddenForModification(attributesForbiddenForModification);
                }
            }
        }

        private string[] _LoadCurrentAttributesForbiddenForModification()
        {
            object res;
            // A pending value in ModifiedProperties under this literal key wins over the stored
            // attribute; if there is none, the value comes from the object itself.
            if (ModifiedProperties.TryGetValue("Attributes forbidden for modification", out res))
            {
                // The as cast yields null when the pending value is not a string array, and null
                // here means no protected attributes.
                return res as string[];
            }

            return this._LoadCurrentAttributesForbiddenForModificationFromObject();
        }

        private string[] _LoadCurrentAttributesForbiddenForModificationFromObject()
        {
            // Reads only the stored attribute on the object holder and ignores any pending edits.
            var prop = ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.ProtectionAgainstModificationFieldsRoute.Attributes.AttributesForbiddenForModification.Tag];
            // A missing or non-existing property gives null, the same result as an empty
            // selection.
            if (prop != null && prop.Exists)
            {
                return prop.StringValues;
            }

            return null;
        }

        private void _SaveCurrentAttributesForbiddenForModification(string[] attributesForbiddenForModificationNew)
        {
            // A non-null list is recorded as a change of the attribute; null means the list was
            // cleared, so the attribute is deleted instead of being set to an empty value.
            if(attributesForbiddenForModificationNew != null)
            {
                // The old value comes from the stored object and not from pending edits, so the
                // change is recorded against what is persisted even if the dialog was opened
                // several times before saving.
                string[] oldVal = this._LoadCurrentAttributesForbiddenForModificationFromObject();
                ProcessValueChanged(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.ProtectionAgainstModificationFieldsRoute.Attributes.AttributesForbiddenForModification.Tag, oldVal, attributesForbiddenForModificationNew);
            }
            else
            {
                ProcessValueDeleted(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.ProtectionAgainstModificationFieldsRoute.Attributes.AttributesForbiddenForModification.Tag);
            }
        }

        #region Revision

        ///<summary>
        /// Метод для создания формы для создания Пункта ревизии
        ///</summary>
        ///<param name="routePointCategory"></param>
        ///<param name="createdObject"></param>
        ///<returns></returns>
        public virtual IWindowForm CreateRevisionRoutePoint(ICategoryDescriptionHolder routePointCategory, out IObjectHolder createdObject)
        {
            // Revision points go through the same creation path as ordinary route points;
            // descendants can override this to use a different category or form.
            return this.CreateRoutePoint(routePointCategory, out createdObject);
        }

        /// <summary>
        /// Does revision.
        /// </summary>
        protected virtual void ActionRevision_Perform()
        {
            // This class has no revision logic. IsActionRevisionVisible returns false here, so the
            // revision action stays hidden unless a descendant overrides both members.
            throw new System.NotSupportedException();
        }
        #endregion

        #endregion

        /// <summary>
        /// Any exception from starting the route is shown to the user in the exception form, with
        /// the control's message box caption, and is not passed back to ActionPerform.
        /// </summary>
        private void _ActionRouteStart_Perform()
        {
            try
            {
                StartRoute();
            }
            catch (Exception ex)
            {
                Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(ex, MessageBoxCaption);
            }
        }

        /// <summary>
        /// Starts the route.
        /// </summary>
        protected virtual void StartRoute()
        {
            // A point with no route has nothing to start, so the method returns without any
            // message.
            if (this.RouteObject == null)
                return;

            // The wait cursor covers the whole sequence: the optional save, the route start and
            // the cache resets.
            using (new SystemWaitCursor())
            {
                //Need to support "save-on-start-route" scenario.
                OID routeId = this.RouteObject.Id;

                #region Save current Point before start route

                // When the container holds unsaved edits, StartRoutes is not called here. The
                // StartRoute flag is set on the deferred saver, the object is saved, and the
                // method returns (the save-on-start-route scenario named above).
                var persistentContainer = this.InplaceFormCollectionContainer as IPersistObject;
                if (persistentContainer != null && persistentContainer.Dirty && ObjectSite != null)
                {
                    DefferedSaver.StartRoute = true;
                    try
                    {
                        // An Ignored status means the save was cancelled, so the flag is cleared
                        // and a later ordinary save does not carry the start request; after a
                        // successful save the flag stays set.
                        if(ObjectSite.SaveObject() == ActionStatus.Ignored) //Cancel operation if not saved
                            DefferedSaver.StartRoute = false;

                        // The method returns after the save in both outcomes, so the direct start,
                        // the cache resets and FireRouteStarted below are skipped on this path.
                        return;
                    }
                    catch
                    {
                        // If the save throws, the flag is cleared before rethrowing so the pending
                        // start does not leak into the next save; the outer handler then shows the
                        // exception.
                        DefferedSaver.StartRoute = false;
                        throw;
                    }
                }
                #endregion

                // On the clean path the route manager starts the route directly, by the id
                // captured before any save.
                RouteManager.Obj.StartRoutes(new OID[] { routeId });

                // Cached properties of both the route and this point are reset, each with an empty
                // tag array, so later reads fetch the states that starting the route changed.
                this.ObjectHolder.Session.CacheManager.ResetProperties(routeId, new TPropertyTag[0]);
                this.ObjectHolder.Session.CacheManager.ResetProperties(ObjectHolder.Id, new TPropertyTag[0]);

                // The holder is reloaded as part of SaveCompleted, so the point's flags reflect
                // the started route.
                SaveCompleted(); //Any save operation turn DIRTY flag - so, reset it

                if (DefferedSaver != null)
                {
                    RoutePointDefferedSaver dsh = DefferedSaver as RoutePointDefferedSaver;
                    if (dsh != null)
                    {
                        // The saver's route-started notification fires only after the route has
                        // started and both caches were reset.
                        dsh.FireRouteStarted();
                    }
                }
            }
        }

        private void _ActionClosePoint_Perform()
        {
            // The boolean result is discarded; a cancelled close or an error has already been
            // handled, or shown to the user, inside ClosePoint.
            this.ClosePoint();
        }

        /// <summary>
        /// Really close the point.
        /// </summary>
        protected virtual bool ReallyClosePoint()
        {
            // Returns false when the save is cancelled or anything throws, in which case the
            // exception is shown to the user; it returns true once the holder has closed the point
            // and SaveCompleted has run.
            using (new SystemWaitCursor())
            {
                try
                {
                    // Set for the duration of the save and close so descendants can tell that a
                    // close is in progress; the finally block clears it on every exit, including
                    // the early return below.
                    _ClosingPoint = true;

                    #region Save object and update controls
                    var persistentContainer = this.InplaceFormCollectionContainer as IPersistObject;
                    if (persistentContainer != null && persistentContainer.Dirty && ObjectSite != null)
                    {
                        // A cancelled save aborts the close and the point stays open.
                        if (ObjectSite.SaveObject() == ActionStatus.Ignored)
                            return false;
                    }
                    #endregion 

                    // The holder closes the point only after the pending edits have been saved, so
                    // the close works on the persisted state.
                    _RoutePointHolder.ClosePoint();

                    // Resets the dirty flag and reloads the holder, so IsPointClosed and the
                    // action buttons reflect the closed point.
                    SaveCompleted();
                }
                catch (Exception ex)
                {
                    Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(ex, MessageBoxCaption);
                    return false;
                }
                finally
                {
                    // Runs before either return value leaves the method, so the flag never stays
                    // set after a close attempt.
                    _ClosingPoint = false;
                }
            }
            return true;
        }

        /// <summary>
        /// Close route point.
        /// </summary>
        protected virtual bool ClosePoint()
        {
            // An already closed point is not closed again; the buttons are only refreshed and
            // false is returned. This getter throws InvalidOperationException when no object is
            // bound.
            if (this.IsPointClosed)
            {
                UpdateActionsButtons();
                return false;
            }

            // A point without a route cannot be closed.
            if (RouteObject == null)
                return false;

            // Any answer other than Yes cancels; descendants can override QueryClosePoint to skip
            // the prompt or ask something else.
            if (this.QueryClosePoint() != DialogResult.Yes)
                return false;

            return ReallyClosePoint();
        }

        /// <summary>
        /// Show "are you sure close point".
        /// </summary>
        /// <returns>Status of this form.</returns>
        protected virtual System.Windows.Forms.DialogResult QueryClosePoint()
        {
            // Yes/No question with the control's caption; the returned DialogResult decides
            // whether ClosePoint goes on.
            return MessageBox.Show(Resources.AreYouSureClosePoint, MessageBoxCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        /// <summary>
        /// Признак видимости действия ActionRevision.
        /// </summary>
        public virtual bool IsActionRevisionVisible
        {
            // The base control never shows the revision action; descendants that support revision
            // override this together with ActionRevision_Perform.
            get { return false; }
        }

        /// <summary>
        /// Update actions state.
        /// </summary>
        protected override void UpdateActionsButtons()
        {
            // Read once for the security rule below. Like IsPointClosed, it throws when no object
            // or holder is bound, so this method needs Init to have run.
            bool isRouteActive = this.IsRouteActive;

            IAction actionRouteStart = _FindActionByName(ActionNames.ActionRouteStart);
            if (actionRouteStart != null)
            {
                // In this method the start and close actions are hidden whatever the route state
                // is.
                actionRouteStart.Visible = false;
            }

            IAction actionClosePoint = _FindActionByName(ActionNames.ActionRoutePointClose);
            if (actionClosePoint != null)
            {
                actionClosePoint.Visible = false;
            }

            IAction actionRevision = _FindActionByName(ActionNames.ActionRoutePointRevision);
            if (actionRevision != null)
            {
                // Follows the virtual IsActionRevisionVisible, which is false in this class.
                actionRevision.Visible = this.IsActionRevisionVisible;
            }

            IAction actionSettingUpSecurity = _FindActionByName(Designer.Form.ActionNames.ActionSettingUpSecurity);
            if (actionSettingUpSecurity != null)
            {                
                // Security settings can be edited only before the route is active, while the point
                // is still open, and when the session's user may modify route security settings;
                // all three must hold.
                actionSettingUpSecurity.Visible = !isRouteActive && !this.IsPointClosed 
                                                  && RoutePointProtectorHelper.CanCurrentUserModifySecurityRouteSettings(this.ObjectHolder.Session);
            }

            // The base update runs after these visibility settings.
            base.UpdateActionsButtons();
        }

        private IAction _FindActionByName(string name)
        {
            // Before an action manager is attached there is nothing to look up; callers treat a
            // null result as an action that needs no update.
            if(_ActionManager == null)
            {
                return null;
            }

            return _ActionManager.FindAction(name);
        }

        #endregion

        #region Warning logic

        /// <summary>
        /// WarningControlHelper, initializing on demand
        /// </summary>
        protected virtual AdditionalInformationControlHelper WarningControlHelper
        {
            get
            {
                // Created on first access with this control as host and kept for the control's
                // lifetime, so the getter never returns null after that.
                if (_WarningControlHelper == null)
                {
                    _WarningControlHelper = new AdditionalInformationControlHelper(this);
                }
                return _WarningControlHelper;
            }
        }

        #endregion

        #region Overrided InPlaceFormView methods

        /// <summary>
        /// Installs the in container complete.
        /// </summary>
        /// <param name="inplaceFormView">The form view that contains this form.</param>
        public override void InstallInContainerComplete(IInplaceFormView inplaceFormView)
        {
            // The base install runs first, so ToolStripProvider and its action manager are
            // available when the delete action is looked up.
            base.InstallInContainerComplete(inplaceFormView);
            if (ToolStripProvider != null)
            {
                // The delete action is hidden while this control is installed; DeleteAllowed also
                // returns false, so deletion is blocked in both places.
                _ActionDelete = ToolStripProvider.ActionManager.FindAction(StandardActionNames.ActionDeleteObject);
                // Without a delete action there is nothing to hide, and _ActionDelete stays null,
                // so Shutdown has nothing to restore.
                if (_ActionDelete == null)
                    return;
                // The earlier visibility is remembered before hiding, so Shutdown restores exactly
                // what it found.
                _ActionDeleteVisibilityStatus = _ActionDelete.Visible;
                _ActionDelete.Visible = false;
            }
        }

        /// <summary>
        /// Called when this instance is not longer needed.
        /// </summary>
        public override void Shutdown()
        {
            // Cached texts are cleared so a reused instance does not show a stale warning or
            // suggest an old executor.
            _WarningMessage = null;
            _SuggestExecutorName = null;
            // Removes the BeforeSave handler added in ActivateRoutine. A site without IObjectSite2
            // gets no handler, and a NotSupportedException from the removal is swallowed, the same
            // as at subscription.
            var site2 = ObjectSite as IObjectSite2;
            try
            {
                if (site2 != null)
                {
                    site2.BeforeSave -= site2_BeforeSave;
                }
            }
            catch (System.NotSupportedException)
            {
            }
            if (this._ActionDelete != null)
            {
                // Puts the delete action back into the state InstallInContainerComplete found it
                // in.
                this._ActionDelete.Visible = this._ActionDeleteVisibilityStatus;
            }

            // The holder is passed by reference so it can be disposed and cleared; SaveCompleted
            // checks for null afterwards, and the guarded getters then throw
            // InvalidOperationException.
            Disposable.TryDisposeAndClear(ref _RoutePointHolder);

            base.Shutdown();
        }

        #endregion

        #region IRoutePointControl Members

        /// <summary>
        /// Warning kind.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public AdditionalInformationImageType WarningMessageType
        {
            // Selects the warning presentation used by UpdateWarningsState. Only the
            // WarningMessage setter triggers a refresh, so set this before the message, or the new
            // type shows only on the next refresh.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the warning.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string WarningMessage
        {
            get
            {
                return this._WarningMessage;
            }
            set
            {
                _WarningMessage = value;
                // Every assignment refreshes the strip at once: a null, empty or whitespace
                // message hides it, any other text shows it.
                UpdateWarningsState();
            }
        }

        /// <summary>
        /// Gets the route manager provider.
        /// </summary>
        /// <value>The route manager provider.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual ObjRefControl<IRouteManager> RouteManager { get { return _RoutePointHolder.RouteManager; } }

        #endregion

        #region Overrides of BasePropertiesControl

        /// <summary>
        /// Activates this instance.
        /// </summary>
        public override void Activate()
        {
            // The warning is refreshed on each activation, so a message set while the control was
            // inactive becomes visible.
            base.Activate();
            UpdateWarningsState();
            // The personal design-mode button is hidden again on each activation, since the
            // container's action manager can reset it.
            _HideButton();
        }

        #region Search designmode button in PanelHumanInterface and hide it.


        private void _HideButton()
        {
            // Requires InplaceFormCollectionContainer to be an IInplaceForm whose control is an
            // InplaceFormCollectionContainerControl; otherwise the casts throw. The null check
            // below only handles a null control.
            InplaceFormCollectionContainerControl ifc = (InplaceFormCollectionContainerControl)((IInplaceForm)InplaceFormCollectionContainer).Control;
            if (ifc != null)
            {
                //найдем кнопку
                IAction action = ifc.ActionManager.FindAction(StandardActionNames.ActionPersonalDesignMode);
                // A container without a design-mode action is left as it is.
                if (action != null)
                {
                    action.Visible = false;
                }
            }
        }

        #endregion

        /// <summary>
        /// Initializes the specified object for this control.
        /// </summary>
        /// <param name="objectHolder">The object holder.</param>
        /// <param name="objectSite">The object site.</param>
        /// <param name="creation">Indicates whether the object will be created.</param>
        protected override void Init(IObjectHolder objectHolder, IObjectSite objectSite, bool creation)
        {
            // The base call binds ObjectHolder and sets IsNew, and both are read on the next two
            // lines.
            base.Init(objectHolder, objectSite, creation);
            // A new holder is created on every Init and wraps the bound object; the route-related
            // getters and actions delegate to it.
            this._RoutePointHolder = new RoutePointHolder(ObjectHolder);
            // The new-object flag is copied here and copied again in SaveCompleted, since a save
            // can turn a new point into an existing one.
            this._RoutePointHolder.IsNew = IsNew;
        }

        /// <summary>
        /// Activates routine.
        /// </summary>
        protected override void ActivateRoutine()
        {
            // The suggested executor name is reset at each activation, so _GetExecutorName falls
            // back to a fresh suggestion.
            this._SuggestExecutorName = null;
            try
            {
                // With IObjectSite2, BeforeSave is subscribed so the route manager is touched just
                // before each save. Other sites throw NotSupportedException on purpose, to reach
                // the fallback in the catch.
                if (ObjectSite is IObjectSite2)
                    ((IObjectSite2)this.ObjectSite).BeforeSave += this.site2_BeforeSave;
                else
                    throw new System.NotSupportedException();
            }
            catch (System.NotSupportedException)
            {
                // Fallback for sites without BeforeSave: reading Obj right away, once, as the
                // comment in site2_BeforeSave notes that the getter creates the object.
                var rm = RouteManager.Obj;
            }
            // The base activation runs after the save hook is in place.
            base.ActivateRoutine();
        }

        private void site2_BeforeSave(object sender, EventArgs e)
        {
            // Runs before every save of the site, so the route manager object exists when the
            // deferred saver needs it during the save.
            var rm = RouteManager.Obj; //do not remove rm. Obj getter make the object
        }

        /// <summary>
        /// Updates warnings state
        /// </summary>
        protected virtual void UpdateWarningsState()
        {
            try
            {
                // Layout is suspended while the warning panel is shown or hidden; the finally
                // block resumes it on every path, including the early return.
                SuspendLayout();

                string message = null;

                // A whitespace-only message counts as none; for example "   " leaves message null
                // and hides the strip.
                if(!string.IsNullOrWhiteSpace(WarningMessage))
                {
                    message = WarningMessage;
                }

                if (string.IsNullOrWhiteSpace(message))
                {
                    // Hides any strip shown before; the getter creates the helper on first use if
                    // needed.
                    if (WarningControlHelper != null)
                        WarningControlHelper.Hide();
                    return;
                }

                if (WarningControlHelper != null)
                {
                    // The view font is applied to the control for this warning type before it is
                    // shown, so the strip matches the form's font.
                    View.FontApplier.ApplyFont(_WarningControlHelper.GetAdditionalInformationControl(WarningMessageType));
                    WarningControlHelper.Show(message, WarningMessageType);
                }
            }
            finally
            {
                ResumeLayout();
            }
        }

        /// <summary>
        /// Gets or sets the parent point form.
        /// </summary>
        /// <value>The parent point form.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IRoutePointControl ParentPointForm
        {
          get { return _ParentPointForm; }
          set { _ParentPointForm = value; }
        }

        /// <summary>
        /// Gets the deffered saver linked with current route and point.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IRoutePointDefferedSaver DefferedSaver
        {
            get
            {
                // Requires a bound object and a route and throws InvalidOperationException
                // otherwise, so callers must check RouteObject first.
                if (ObjectHolder == null || RouteObject == null)
                {
                    throw new System.InvalidOperationException();
                }

                // Looked up in the object holder's AdvancedInterfaces, so controls sharing a
                // holder use one saver; an entry of another type under this key is replaced by a
                // new saver.
                RoutePointDefferedSaver res = ObjectHolder.AdvancedInterfaces[ROUTE_POINT_DEFFERED_SAVER] as RoutePointDefferedSaver;
                if (res == null)
                {
                    // The new saver is built from the session cache manager, the route manager,
                    // the route id and the point holder.
                    res = new RoutePointDefferedSaver(ObjectHolder.Session.CacheManager,
                                                      RouteManager, RouteObject.Id, ObjectHolder);
                    ObjectHolder.AdvancedInterfaces[ROUTE_POINT_DEFFERED_SAVER] = res;
                }
                return res;
            }
        }

        /// <summary>
        /// Gets the closer.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IRoutePointDefferedCloser DefferedCloser
        {
            get
            {
                if (ObjectHolder == null || RouteObject == null)
                {
                    throw new System.InvalidOperationException();
                }

                // Same caching as DefferedSaver, but under the closer key.
                RoutePointDefferedCloser res = ObjectHolder.AdvancedInterfaces[ROUTE_POINT_DEFFERED_CLOSER] as RoutePointDefferedCloser;
                if (res == null)
                {
                    // Unlike the saver, the closer receives the point's id and not its holder.
                    res = new RoutePointDefferedCloser(ObjectHolder.Session.CacheManager,
                                                      RouteManager, RouteObject.Id, ObjectHolder.Id);
                    ObjectHolder.AdvancedInterfaces[ROUTE_POINT_DEFFERED_CLOSER] = res;
                }
                return res;
            }
        }

        /// <summary>
        /// Suggests the executor.
        /// </summary>
        protected string _SuggestExecutorName;

        /// <summary>
        /// Gets the name of the executor.
        /// </summary>
        /// <returns></returns>
        protected string _GetExecutorName()
        {
            // The executor name comes from the stored Executor attribute's display value; pending
            // executor edits in ModifiedProperties are not consulted.
            string executorName = null;

            var executorAttr = ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Executor.Tag];
            if (executorAttr != null && executorAttr.Exists)
            {
                var value = executorAttr.ObjectDisplayValue;
                if (value != null && value.Exists)
                {
                    executorName = value.Property.GetstrVal();
                }
            }
            // When the object has no executor display value, the suggested name is used, and that
            // one can be null as well.
            if (executorName == null)
            {
                executorName = _SuggestExecutorName;
            }

            return executorName;
        }

        /// <summary>
        /// Gets the display name of point. Overridable in decedant
        /// </summary>
        /// <returns></returns>
        protected virtual string _GetDisplayNameForNewPoint()
        {
            // For example, category "Approval" with no executor gives "Approval"; with an executor
            // name, both go into Resources.PointDisplayNameFormat, category first.
            string catName = ObjectHolder.Category.DisplayName;
            string execName = _GetExecutorName();

            string displayName = string.Empty;

            if(string.IsNullOrEmpty(execName))
            {
                displayName = catName;
            }
            else
            {
                displayName = string.Format(Resources.PointDisplayNameFormat, catName, execName);
            }
            return displayName;
        }

        /// <summary>
        /// Builds the name of the display.
        /// </summary>
        protected void _CreateDisplayNameProperty()
        {
            // An object without a display-name attribute is left unchanged.
            var ha = ObjectHolder[PropertyTags.DisplayName];
            if (ha == null)
            {
                return;
            }
            var displayName = this._GetDisplayNameForNewPoint();
            // An empty computed name leaves the existing display name as it is.
            if(!string.IsNullOrEmpty(displayName))
            {
                ha.Value = displayName;
            }
        }

        /// <summary>
        /// Performs save operation.
        /// </summary>
        protected override void SaveRoutine()
        {
            // The route and links are pushed into the deferred saver before the base save. The
            // DefferedSaver getter throws when RouteObject is null, so the link branches need a
            // route to be set.
            if(RouteObject != null)
            {
                DefferedSaver.RouteObject = RouteObject;
            }
            // Null or empty link arrays are not passed on, so the saver keeps whatever it held
            // before.
            if(NextPoints != null && NextPoints.Length !=0)
            {
                DefferedSaver.NextPoints = NextPoints;
            }
            if (PreviousPoints != null && PreviousPoints.Length != 0)
            {
                DefferedSaver.PrevPoints = PreviousPoints;
            }
            base.SaveRoutine();
            // The display name is computed after the base save, from the category and the
            // executor, and written to the object's display-name attribute.
            _CreateDisplayNameProperty();
        }

        /// <summary>
        /// Saves the complete.
        /// </summary>
        public override void SaveCompleted()
        {
            // The warning is refreshed before the base completion. The holder is reloaded
            // afterwards so it reads the saved state, and this is skipped once Shutdown has
            // cleared the holder.
            UpdateWarningsState();
            base.SaveCompleted();
            if(_RoutePointHolder == null)
            {
                return;
            }
            // IsNew is copied again because the save may have turned a new point into a persisted
            // one.
            _RoutePointHolder.IsNew = IsNew;
            _RoutePointHolder.ReloadData();
        }

        /// <summary>
        /// Gets a value indicating whether form can delete the object.
        /// </summary>
        /// <value><c>true</c> if form can delete the object; otherwise, <c>false</c>.</value>
        public override bool DeleteAllowed
        {
            get
            {
                // Deleting from this form is disabled in every case, matching the hidden delete
                // action.
                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether route point form in design mode.
        /// </summary>
        /// <value><c>true</c> if route point form in design mode; otherwise, <c>false</c>.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        protected virtual bool IsDesignMode
        {
            get
            {
                return this._RoutePointHolder.IsDesignMode;
            }
        }

        #region Cleaning up mess after messy button "Printform"

        /// <summary>
        /// Query status for shutdown.
        /// </summary>
        /// <param name="shutdownMode">ShutdownMode.</param>
        /// <returns>ShutdownStatus.</returns>
        public override ShutdownStatus QueryShutdown(ShutdownMode shutdownMode)
        {
            // Only a form manager created by this control is queried and shut down; one borrowed
            // from a browser form is left to its owner.
            if (_DisposeFormManager && _FormManager != null)
            {
                // The query uses QuerySaveChanges whatever shutdownMode was passed, so forms
                // opened through the manager can ask to save; a user cancel aborts this control's
                // shutdown too.
                if (_FormManager.QueryShutdown(ShutdownMode.QuerySaveChanges) == ShutdownStatus.UserCancel)
                {
                    return ShutdownStatus.UserCancel;
                }
                _FormManager.Shutdown();
                // The field is cleared, so a later FormManager access resolves a manager again.
                _FormManager = null;
            }
            return base.QueryShutdown(shutdownMode);
        }

        /// <summary>
        /// Indicates whether the form manager was created by this control and must be shut down by it.
        /// </summary>
        private bool _DisposeFormManager;

        /// <summary>
        /// Gets the form manager. If forms manager is absens it creates it.
        /// </summary>
        /// <value>The form manager.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IFormManager FormManager
        {
            get
            {
                // Resolved on first access; it stays null while there is no ViewSite, and
                // CreateRoutePoint then returns null.
                if (_FormManager == null && ViewSite != null)
                {
                    // A browser context form owns its manager, so that manager is reused and
                    // ownership is not taken.
                    if (ViewSite.ContextForm is IBrowserForm)
                    {
                        _FormManager = ((IBrowserForm)ViewSite.ContextForm).FormManager;
                    }
                    else
                    {
                        // Otherwise this control creates its own manager and marks it for shutdown
                        // in QueryShutdown.
                        _FormManager = ViewSite.CreateFormManager();
                        _DisposeFormManager = true;
                    }
                }
                return _FormManager;
            }
            set
            {
                // The setter replaces the manager without changing _DisposeFormManager.
                _FormManager = value;
            }
        }

        /// <summary>
        /// Отображаемая сторонняя функция в карточке точки. 
        /// Если отображаемая карточка связана с документом , то он будет записан в аттрибут.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public OID? LinkedDocument
        {
            get
            {
                if ((ObjectHolder == null) || (_RoutePointHolder == null))
                {
                    throw new System.InvalidOperationException();
                }
                return _RoutePointHolder.LinkedDocument;
            }
            set
            {
                // A value is stored as a pending edit under the attribute's name; null deletes the
                // attribute instead.
                if (value.HasValue)
                {
                    ModifiedProperties[TagToName(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.LinkedDocument.Tag)] = value;
                }
                else
                {
                    ProcessValueDeleted(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.LinkedDocument.Tag);
                }

            }
        }

        /// <summary>
        /// Gets or sets the route obj.
        /// </summary>
        /// <value>The route obj.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IObjectHolder RouteObject
        {
            get
            {
                // Only ObjectHolder is checked; before Init the holder is null and the next line
                // fails.
                if(ObjectHolder == null)
                {
                    throw new InvalidOperationException();
                }
                return _RoutePointHolder.RouteObject;
            }
            set
            {
                _RoutePointHolder.RouteObject = value;
            }
        }

        /// <summary>
        /// Creates the route point.
        /// </summary>
        /// <param name="routePointCategory">The route point category.</param>
        /// <param name="createdObject">The created object.</param>
        /// <returns>IWindowForm.</returns>
        public virtual IWindowForm CreateRoutePoint(ICategoryDescriptionHolder routePointCategory, out IObjectHolder createdObject)
        {
            // createdObject is null on every early return and is set only by CreateNewForm.
            createdObject = null;
            var fm = FormManager;
            // Missing prerequisites give null rather than an exception, so callers must check the
            // returned form.
            if(fm == null || ObjectHolder == null || RouteObject == null)
            {
                return null;
            }
            var cat = RouteObject.Category;
            if(cat == null)
            {
                // A route without a category is an error; the message includes the route id
                // converted to text.
                throw new Exception(string.Format(Resources.ObjectHasNotCategory, Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(RouteObject.Id)));
            }
            // The new point is created in the route's "Route points" attribute, found by that
            // literal name on the route's category.
            var attr = cat["Route points"];
            if(attr == null)
            {
                throw new Exception(string.Format(Resources.AttrNotFound, (object)"Route points"));
            }
            // The form manager creates the new object and its form, with this control passed along
            // and the route as the object that owns the attribute.
            var res = fm.CreateNewForm(RouteObject, attr, routePointCategory, this, false, out createdObject);
            var ddf = res as IDefaultWindowForm;
            // Each route point control in the new form gets this route before anything is saved,
            // so its DefferedSaver and SaveRoutine can reach the route.
            if(ddf != null)
            {
                foreach(IInplaceFormView ifv in ddf.InplaceFormCollectionContainer)
                {
                    var rpc = ifv.InplaceForm as IRoutePointControl;
                    if(rpc != null)
                    {
                        rpc.RouteObject = RouteObject;
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Gets a value indicating whether current user exectuor.
        /// </summary>
        /// <value><c>true</c> if current user exectuor; otherwise, <c>false</c>.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual bool IsCurrentUserExcutor
        {
            get
            {
                return this._RoutePointHolder.IsCurrentUserExecutor;
            }
        }

        /// <summary>
        /// Gets a value indicating whether current user author.
        /// </summary>
        /// <value><c>true</c> if current user author; otherwise, <c>false</c>.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual bool IsCurrentUserAuthor
        {
            get {
                return this._RoutePointHolder.IsCurrentUserAuthor;
            }
        }

        /// <summary>
        /// Gets the author.
        /// </summary>
        /// <value>The author.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual OID? Author
        {
            get
            {
                if ((this.ObjectHolder == null) || (this._RoutePointHolder == null))
                {
                    throw new System.InvalidOperationException();
                }
                return this._RoutePointHolder.Author;
            }
            set
            {
                if (value.HasValue)
                {
                    ModifiedProperties[TagToName(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Author.Tag)] = value;
                }
                else
                {
                    ProcessValueDeleted(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Author.Tag);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether executor examined.
        /// </summary>
        /// <value><c>true</c> if executor examined; otherwise, <c>false</c>.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual bool IsExecutorExamined
        {
            get {
                return this._RoutePointHolder.IsExecutorExamined;
            }
        }

        /// <summary>
        /// Gets the state of the currect user author of route.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual bool IsCurrentUserRouteAuthor
        {
            get
            {
                if ((this.ObjectHolder == null) || (this._RoutePointHolder == null))
                {
                    throw new System.InvalidOperationException();
                }
                return this._RoutePointHolder.IsCurrentUserRouteAuthor;
            }
        }

        /// <summary>
        /// Gets a value indicating whether route is active.
        /// </summary>
        /// <value><c>true</c> if route object active; otherwise, <c>false</c>.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual bool IsRouteActive
        {
            get
            {
                if ((this.ObjectHolder == null) || (this._RoutePointHolder == null))
                {
                    throw new System.InvalidOperationException();
                }
                return this._RoutePointHolder.IsRouteActive;
            }
        }

        /// <summary>
        /// Gets a value indicating whether point is active.
        /// </summary>
        /// <value><c>true</c> if point object active; otherwise, <c>false</c>.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual bool IsPointActive
        {
            get
            {
                if ((this.ObjectHolder == null) || (this._RoutePointHolder == null))
                {
                    throw new System.InvalidOperationException();
                }
                return this._RoutePointHolder.IsPointActive;
            }
        }

        #region FinishDeadLine

        /// <summary>
        /// Occurs when FinishDeadLine field changed.
        /// </summary>
        public virtual event EventHandler OnFinishDeadLineChanged;

        /// <summary>
        /// Gets or sets the FinishDeadLine.
        /// </summary>
        /// <value>FinishDeadLine.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual DateTime? FinishDeadLine
        {
            get
            {
                if ((this.ObjectHolder == null) || (this._RoutePointHolder == null))
                {
                    throw new System.InvalidOperationException();
                }
                return this._RoutePointHolder.FinishDeadLine;
            }
            // The finish deadline is read-only through this control; assigning it throws.
            set
            {
                throw new NotSupportedException();
            }
        }

        #endregion

        /// <summary>
        /// Gets or sets the executor.
        /// </summary>
        /// <value>The executor.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual OID? Executor
        {
            get
            {
                if ((this.ObjectHolder == null) || (this._RoutePointHolder == null))
                {
                    throw new System.InvalidOperationException();
                }
                return _RoutePointHolder.Executor;
            }
            set
            {
                // Same pattern as Author: a value becomes a pending edit, and null deletes the
                // Executor attribute.
                if (value.HasValue)
                {
                    ModifiedProperties[TagToName(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Executor.Tag)] = value;
                }
                else
                {
                    ProcessValueDeleted(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Executor.Tag);
                }
            }
        }

        /// <summary>
        /// Gets or sets the estimated date.
        /// </summary>
        /// <value>The estimated date.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual DateTime? EstimatedDate
        {
            get
            {
                if ((this.ObjectHolder == null) || (this._RoutePointHolder == null))
                {
                    throw new System.InvalidOperationException();
                }
                return _RoutePointHolder.EstimatedDate;
            }
            set
            {
               // The estimated date is read-only here; assigning throws NotSupportedException.
               throw new System.NotSupportedException();
            }
        }

        /// <summary>
        /// Gets or sets the content.
        /// </summary>
        /// <value>The content.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual string Content
        {
            get
            {
                if ((this.ObjectHolder == null) || (this._RoutePointHolder == null))
                {
                    throw new System.InvalidOperationException();
                }
                return _RoutePointHolder.Content;
            }
            set
            {
                // Content is read-only through this control.
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Gets the subject.
        /// </summary>
        /// <value>The subject.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual string Subject
        {
            get
            {
                if ((this.ObjectHolder == null) || (this._RoutePointHolder == null))
                {
                    throw new System.InvalidOperationException();
                }
                object res;
                // A pending subject edit wins over the holder's stored value, so the form sees its
                // own unsaved text.
                if (ModifiedProperties.TryGetValue(TagToName(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Subject.Tag), out res))
                {
                    return (string)res;
                }
                return _RoutePointHolder.Subject;
            }
            set
            {
                // Null or empty text deletes the Subject attribute rather than storing an empty
                // string.
                if (string.IsNullOrEmpty(value))
                {
                    ProcessValueDeleted(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Subject.Tag);
                }
                else
                {
                    ModifiedProperties[TagToName(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Subject.Tag)] = value;
                }
            }
        }

        #region DateFinish

        /// <summary>
        /// Gets or sets the date finish.
        /// </summary>
        /// <value>The date finish.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual DateTime? DateFinish
        {
            get
            {
                if ((this.ObjectHolder == null) || (this._RoutePointHolder == null))
                {
                    throw new System.InvalidOperationException();
                }
                return _RoutePointHolder.DateFinish;
            }
            set
            {
                // Only ObjectHolder is checked in the setter; the holder is not used on this path.
                if (this.ObjectHolder == null)
                {
                    throw new System.InvalidOperationException();
                }

                if (value.HasValue)
                {
                    // The new finish date is recorded as a change of the FinishDate attribute,
                    // with DateTime.MinValue passed as the previous value.
                    ProcessValueChanged(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.FinishDate.Tag, DateTime.MinValue, value.Value);
                }
                else
                {
                    // Null drops only a pending finish date from ModifiedProperties and does not
                    // delete the stored attribute; the dirty state captured before the removal is
                    // passed to RaiseDirtyChanged.
                    bool editStatus = this.Dirty;
                    ModifiedProperties.Remove(TagToName(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.FinishDate.Tag));
                    RaiseDirtyChanged(editStatus);
                }
            }
        }

        #endregion

        /// <summary>
        /// Gets or sets the next points.
        /// </summary>
        /// <value>The next points.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual OID[] NextPoints
        {
            get
            {
                if ((this.ObjectHolder == null) || (this._RoutePointHolder == null))
                {
                    throw new System.InvalidOperationException();
                }
                return _RoutePointHolder.NextPoints;
            }
            set
            {
                // Written straight to the holder, without a guard and not as a pending edit;
                // SaveRoutine later copies non-empty links into the deferred saver.
                this._RoutePointHolder.NextPoints = value;
            }
        }

        /// <summary>
        /// Gets the previous points.
        /// </summary>
        /// <value>The previous points.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual OID[] PreviousPoints
        {
            get
            {
                if ((this.ObjectHolder == null) || (this._RoutePointHolder == null))
                {
                    throw new System.InvalidOperationException();
                }
                return _RoutePointHolder.PreviousPoints;
            }
            set {
                // Same as NextPoints: held in the holder and handed to the saver on save when not
                // empty.
                this._RoutePointHolder.PreviousPoints = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether route closed.
        /// </summary>
        /// <value><c>true</c> if route closed; otherwise, <c>false</c>.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual bool IsRouteClosed
        {
            get
            {
                if ((this.ObjectHolder == null) || (this._RoutePointHolder == null))
                {
                    throw new System.InvalidOperationException();
                }
                return this._RoutePointHolder.IsRouteClosed;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether point closed.
        /// </summary>
        /// <value><c>true</c> if point closed; otherwise, <c>false</c>.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual bool IsPointClosed
        {
            get
            {
                if ((this.ObjectHolder == null) || (this._RoutePointHolder == null))
                {
                    throw new System.InvalidOperationException();
                }
                return _RoutePointHolder.IsPointClosed;
            }
            set
            {
                // A point that was never saved cannot be closed or reopened through this property.
                if (this.IsNew)
                {
                    throw new InvalidOperationException();
                }

                if (value)
                {
                    // The close time is the server session's UTC time converted to local time,
                    // stored as a pending finish date.
                    DateFinish = this.ObjectHolder.Session.Session.UTCTime.ToLocalTime();
                    // The closer is linked to the saver, so the close is carried out together with
                    // the save.
                    DefferedCloser.ParentDefferedSaver = DefferedSaver;
                }
                else
                {
                    // Reopening only drops the pending finish date through the DateFinish setter.
                    DateFinish = null;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether point was started.
        /// </summary>
        /// <value><c>true</c> if point was started; otherwise, <c>false</c>.</value>
        public bool IsPointWasStarted
        {
            get
            {
                if ((this.ObjectHolder == null) || (this._RoutePointHolder == null))
                {
                    throw new System.InvalidOperationException();
                }
                return this._RoutePointHolder.IsPointWasStarted;
            }
        }

        #endregion

        #region IActionPerformator Members

        /// <summary>
        /// Action implementation.
        /// </summary>
        /// <param name="actionUniqueName">The action unique name.</param>
        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName); //Required for custom properties
            // Names are compared in order; each known action runs its handler and returns, and an
            // unknown name gets only the base handling above.
            if (actionUniqueName == ActionNames.ActionRoutePointClose)
            {
                _ActionClosePoint_Perform();
                return;
            }
            if (actionUniqueName == ActionNames.ActionRouteStart)
            {
                _ActionRouteStart_Perform();
                return;
            }
            if(actionUniqueName == ActionNames.ActionRoutePointRevision)
            {
                ActionRevision_Perform();
                return;
            }
            if (actionUniqueName == Designer.Form.ActionNames.ActionSettingUpSecurity)
            {
                ActionSettingUpSecurity_Perform();
                return;
            }
        }

        #endregion

        #endregion

        #region Component Designer stuff

        /// <summary>
        /// Disposes the content of this control.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
          // Only the designer container is disposed here; the route holder and delete action are
          // handled in Shutdown.
          if (disposing && (components != null))
          {
            components.Dispose();
          }
          base.Dispose(disposing);
        }

        /// <summary>
        /// Initializates control component.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // RoutePointBaseControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.DoubleBuffered = true;
            this.Name = "RoutePointBaseControl";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
