/*
 * Adds a sign command to the document list shown in a folder's properties and signs the selected
 * objects behind a progress window. Init checks that the object is a folder and that the license
 * value parses as true. It then caches the container's inplace forms, finds the documents form and
 * subscribes to that form's selection changes. LoadObject installs the sign action in the
 * documents form's toolbar, the selection handler shows or enables it, and ActionPerform routes it
 * to the signing routine. Shutdown removes the toolbar entry and the subscription.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.DigitalSignature.Sign;

namespace Dravodor.JalmeZo.DigitalSignature.Plugin
{
    [System.ComponentModel.ToolboxItem(false)]
    [System.ComponentModel.Browsable(false)]
    public class PhantomInplaceForm : BasePropertiesControl
    {        
        /// <summary>
        /// Cache of the container's inplace form views, filled on first read of FormsView and
        /// cleared in Shutdown; the signing routine reads this field directly, so it depends on
        /// Init having reached the FormsView read.
        /// </summary>
        IInplaceFormView[] _FormsView;      
        /// <summary>
        /// The session's value for this key must parse as the boolean true for the plugin to
        /// activate; a missing, empty or unparsable value leaves it inactive.
        /// </summary>
        public const string DIGITAL_SIGNATURE_LICENSE_KEY = "EDMS_DigitalSignature";
        /// <summary>
        /// Container attribute name that marks the documents form in _FindDocumentsForm.
        /// </summary>
        public const string DOCUMENTS_ATTRIB_NAME = "Documents";

        /// <summary>
        /// Action name shared with PhantomInplaceFormInfo; it is the key both for finding the
        /// toolbar action and for dispatch in ActionPerform.
        /// </summary>
        public static string ActionSignButtonName = "SignButton";

        /// <summary>
        /// Documents form found in Init; it stays null when the object isn't a folder, the license
        /// check fails or no matching form exists, and every later step then does nothing.
        /// </summary>
        IInplaceFormView _DocumentsForm; 

        public override Control Control
        {
            get 
            {
                // Null means this form adds no visible control of its own and acts only through
                // the documents form.
                return null;
            }
        }

        protected override string FormUniqueName
        {
            get
            {
                return PhantomInplaceFormInfo.UniqueName;
            }
        }

        protected override void Init(IObjectHolder objectHolder, IObjectSite objectSite, bool creation)
        {
            base.Init(objectHolder, objectSite, creation);

            // Only the folder category and categories inherited from it get the sign command; for
            // anything else _DocumentsForm stays null.
            if (!ObjectHolder.Category.IsOrInheritedFrom(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Category.OID))
                return;

            string isLicense = ((ISessionHolder)objectHolder).Session.GetLicenseValue(DIGITAL_SIGNATURE_LICENSE_KEY);

            if (String.IsNullOrEmpty(isLicense))
                return;

            // bool.TryParse leaves isServise false for text such as "yes" or "1", so only "true"
            // in any letter case enables the plugin.
            bool isServise;
            bool.TryParse(isLicense, out isServise);
            if (!isServise)
                return;

            // Reading the property fills the _FormsView cache now, before a sign command can run
            // against it.
            var temp = FormsView;
            _InitializeDocumentsForm();     
        }

        IInplaceFormView[] FormsView
        {
            get
            {
                // Later reads return the cached array, even if the container's forms have changed
                // since.
                if (_FormsView != null)
                    return _FormsView;

                IInplaceFormView[] forms = null;
                forms = _GetInplaceFormView(InplaceFormCollectionContainer);                    
                    
                _FormsView = forms;
                return forms;
            }
        }


        /// <summary>
        /// Copies the container's items that implement IInplaceFormView into a new array and skips
        /// the rest; an empty container gives an empty array, not null.
        /// </summary>
        IInplaceFormView[] _GetInplaceFormView(IInplaceFormCollectionContainer container)
        {
            List<IInplaceFormView> forms = new List<IInplaceFormView>();
            foreach (var o in container)
            {
                IInplaceFormView tmp = o as IInplaceFormView;
                if (tmp != null)
                    forms.Add(tmp);
            }

            return forms.ToArray();
        }

        public override void LoadObject(IObjectHolder loadedObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
        {
            base.LoadObject(loadedObject, contextContainerAttribute, objectSite);

            // LoadObject also runs for objects that failed Init's checks, and then there is no
            // documents toolbar to extend.
            if (_DocumentsForm == null)
                return;

            InstallCommandsInToolbar();
        }

        /// <summary>
        /// Looks up the sign action and appends it to the documents form's action manager in a
        /// disabled state; it stays disabled until a selection change enables it.
        /// </summary>
        private void InstallCommandsInToolbar()
        {
            ActionManager itemsOfActionManager = GetActionManager();
            if (itemsOfActionManager == null)
                return;
    
            Dravodor.FUIS.Action itemsActionSignButton= _FindFUISActionByName(_ActionManager,ActionSignButtonName);
            if ((object)itemsActionSignButton == null)
                return;

            itemsActionSignButton.Enabled = false;

            itemsOfActionManager.AppendAction(itemsActionSignButton);
        }

        /// <summary>
        /// Returns null when there is no documents form, when that form isn't an object container
        /// form, or when its manager isn't an ActionManager.
        /// </summary>
        private ActionManager GetActionManager()
        {
            if (_DocumentsForm == null)
                return null;

            IObjectContainerInplaceForm tempForm = _DocumentsForm.InplaceForm as IObjectContainerInplaceForm;
            if (tempForm == null)
                return null;

            ActionManager actions = tempForm.ActionManager as ActionManager;
            if (actions == null)
                return null;

            return actions;
        }

        /// <summary>
        /// Finds the documents form and subscribes to its selection changes; Shutdown removes the
        /// same handler.
        /// </summary>
        private void _InitializeDocumentsForm()
        {
            _DocumentsForm = _FindDocumentsForm();

            if (_DocumentsForm == null)
                return;

            IObjectContainerInplaceForm documentsForm = (_DocumentsForm.InplaceForm as IObjectContainerInplaceForm);
            if (documentsForm == null)
                return;

            documentsForm.ObjectContainerView.SelectionChanged += new EventHandler(ObjectContainerView_SelectionChanged);
        }

        private void ObjectContainerView_SelectionChanged(object sender, EventArgs e)
        {
            _UpdateActionsButtons();
        }

        /// <summary>
        /// Hides the sign action when there is no usable documents form. Otherwise it shows the
        /// action and enables it only while at least one row is selected, so zero selected rows
        /// leaves it visible but disabled.
        /// </summary>
        private void _UpdateActionsButtons()
        {
            Dravodor.FUIS.Action itemsActionSignButton= null;

            ActionManager itemActionManager = GetActionManager();
            if (itemActionManager!=null)
            {
                itemsActionSignButton = _FindFUISActionByName(itemActionManager, ActionSignButtonName);
            }

            if (_DocumentsForm == null)
            {
                if (itemsActionSignButton != null)
                {
                    itemsActionSignButton.Visible = false;
                }
                return;
            }

            IObjectContainerInplaceForm tempForm = _DocumentsForm.InplaceForm as IObjectContainerInplaceForm;
            if (tempForm == null)
            {
                if (itemsActionSignButton != null)
                {
                    itemsActionSignButton.Visible = false;
                }
                return;
            }

            if (itemsActionSignButton != null)
            {
                itemsActionSignButton.Visible = true;
                itemsActionSignButton.Enabled = true;
            }

            if (tempForm.ObjectContainerView.Selection.GetSelectedRowCount()==0)
            {
                if (itemsActionSignButton != null)
                {
                    itemsActionSignButton.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Returns the first object container form, other than this one, whose container attribute
        /// is named Documents. The attribute comes from the form or, if the form has none, from its
        /// form info. Derived forms can override this choice.
        /// </summary>
        protected virtual IInplaceFormView _FindDocumentsForm()
        {
            foreach (IInplaceFormView formInfo in InplaceFormCollectionContainer)
            {               
                IObjectContainerInplaceForm form = formInfo.InplaceForm as IObjectContainerInplaceForm;
                if (form != null && form != this)
                {
                    if (form.ContainerAttribute == null)
                    {
                        IInplaceContainerInfo inplaceContainerInfo = formInfo.FormInfo as IInplaceContainerInfo;
                        if (inplaceContainerInfo == null)
                            continue;                            
                        if (inplaceContainerInfo.ContainerAttribute.Name !=  DOCUMENTS_ATTRIB_NAME)
                            continue;                            
                    }
                   else if (form.ContainerAttribute.Name != DOCUMENTS_ATTRIB_NAME)
                            continue;                            
                    
                    return formInfo;
                }
            }

            return null;
        }


        /// <summary>
        /// Collects the selection and checks the user's signature license. It then has the user
        /// confirm the signing settings on the first object and signs each selected object inside a
        /// progress window. Setup errors are shown by the outer catch, and errors from the loop are
        /// shown through innerEx.
        /// </summary>
        private void _ActionSignObjects_Perform()
        {   
            try
            {            
                OID[] selectedObjectsOIDs = null;
                
                // Only the first activated form that provides a selection is read; the break after
                // its walk ends the scan.
                for (int i = 0; i < _FormsView.Length; i++)
                {
                    if (_FormsView[i].WasActivated)
                    {
                        ISelectionProvider tempSelection = _FormsView[i].InplaceForm as ISelectionProvider;
                        if (tempSelection!=null)
                        { 
                            int selectedIndex = tempSelection.GetFirstSelectedIndex();
                            // With no selected row the whole command ends, and other forms are not
                            // checked.
                            if (selectedIndex == -1)
                                return;

                            List<OID> listOfSelectedObjs = new List<OID>();
                            // Walks the selection from the first index through
                            // GetNextSelectedIndex until it returns a negative value; with rows 2
                            // and 5 selected it adds the OIDs of rows 2 and 5, then gets -1 and
                            // stops.
                            while (true)
                            {
                                listOfSelectedObjs.Add(tempSelection.GetObjectOID(selectedIndex));
                                int num = tempSelection.GetNextSelectedIndex(selectedIndex);
                                selectedIndex = num;
                                if (num < 0)
                                {
                                    if (listOfSelectedObjs.Count != 0)
                                    {
                                        selectedObjectsOIDs = listOfSelectedObjs.ToArray();                                        
                                    }
                                    break;                                
                                }
                            }                            
                            break;                                 
                        }
                    }
                }

                if (selectedObjectsOIDs == null || selectedObjectsOIDs.Length == 0)
                    return;
            
                Dravodor.JalmeZo.DigitalSignature.Sign.SignatureLicense lic = new Dravodor.JalmeZo.DigitalSignature.Sign.SignatureLicense(Session);
                string errorText;
                // A failed license check shows its error text and stops before any dialog or
                // signing.
                if (!lic.TryValidateLicensedEDSCurrentUser(out errorText))
                {
                    MessageBox.Show(Parent, errorText, Resource.Caption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                
                    return;
                }
                           
                Manager signManager = new Manager(Session);

                // The first selected object drives the signature creation dialog; cancelling the
                // dialog stops the command, and TestSign is called before the batch starts.
                using (var tde = Session.OpenObject(selectedObjectsOIDs[0]))
                {
                    signManager.Initialize(tde);
                    bool isCancel = !signManager.ShowDigitalSignatureCreationForm(tde, signManager.GetSignatureTypeForObject(tde));
                    if (isCancel)
                        return;

                    signManager.TestSign();                 
                }

                ProgressExecutor progressExecutor = new ProgressExecutor()
                {
                    ManualProgress = true,
                    Progress = 0,
                    ShowStopButton = true
                };
                Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.FontApplier.ApplyFont(progressExecutor.ProgressForm.Form);


                Exception innerEx = null;


                // Exceptions inside the delegate are stored in innerEx instead of propagating, and
                // they are reported once ExecuteWithProgressForm returns.
                progressExecutor.ExecuteWithProgressForm(null,
                   delegate()
                   {
                       try
                       {
                           // The batch uses a second Manager. Signature types are cached per
                           // category id, so each category's type is looked up only once per run.
                           Manager signManager2 = new Manager(Session);
                           Dictionary<OID, OID> signSignatureTypeForCategoryDictionary = new Dictionary<OID, OID>(JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

                           // Each signed object adds an equal share; with 4 objects each adds 25,
                           // giving 25, 50, 75 and 100, and Math.Min keeps any rounding from
                           // passing 100.
                           double persentOneObj = 100d / ((double)selectedObjectsOIDs.Length);
                           double progressState = 0;
                           foreach (OID currentObjectOID in selectedObjectsOIDs)
                           {
                               // The stop flag is checked before each object, so the object in
                               // progress finishes and the remaining ones are skipped.
                               if (progressExecutor.StopProgress)
                                   return;
                               using (IObjectHolder tde = Session.OpenObject(currentObjectOID))
                               {
                                   progressExecutor.ProgressString = tde.DisplayName;
                                   if (tde.Category.IsOrInheritedFrom(ObjectWithDigitalSignatures.Category.OID))
                                   {
                                       OID oidOfSignSignatureType;
                                       if (!signSignatureTypeForCategoryDictionary.TryGetValue(tde.CategoryId, out oidOfSignSignatureType))
                                       {
                                           oidOfSignSignatureType = signManager2.GetSignatureTypeForObject(tde);
                                           signSignatureTypeForCategoryDictionary.Add(tde.CategoryId, oidOfSignSignatureType);
                                       }
                                       signManager2.Sign(tde, oidOfSignSignatureType);
                                       progressState += persentOneObj;
                                       progressExecutor.Progress = Math.Min((int)progressState, 100);                                       
                                   }
                                   else
                                   {
                                       // An object whose category doesn't inherit from the
                                       // signature category ends the loop; objects before it have
                                       // already been passed to Sign.
                                       throw new JalmeZoException(String.Format(Resource.NotSupportEDS, tde.DisplayName));
                                   }
                               }
                           }                       
                       }
                       catch (Exception ex)
                       {
                          innerEx = ex;
                       }
                   });

                if (innerEx != null)
                    Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(innerEx.Message, innerEx.ToString(), Resource.SignatureError);
            }
            catch (Exception ex)
            {
                Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(ex.Message, ex.ToString(), Resource.SignatureError);
            }            
        }

        /// <summary>
        /// Removes the sign action from the toolbar, detaches the selection handler and drops the
        /// cached form list. Unsubscribing with a new delegate works because delegates for the same
        /// method and instance compare equal.
        /// </summary>
        public override void Shutdown()
        {
            ActionManager itemsOfActionManager = GetActionManager();
            if (itemsOfActionManager != null)
            {
                Dravodor.FUIS.Action itemsActionSignButton = _FindFUISActionByName(itemsOfActionManager, ActionSignButtonName);
                if (itemsActionSignButton != null)
                {
                    itemsOfActionManager.RemoveAction(itemsActionSignButton);
                }             
            }

            if (_DocumentsForm != null)
            {
                IObjectContainerInplaceForm documentsForm = _DocumentsForm.InplaceForm as IObjectContainerInplaceForm;
                if (documentsForm != null)
                    documentsForm.ObjectContainerView.SelectionChanged -= new EventHandler(ObjectContainerView_SelectionChanged);
            }

            if (_FormsView != null)
            {
                _FormsView = null;
            }            
        }

        private Dravodor.FUIS.Action _FindFUISActionByName(JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ActionManager actionManager, string name)
        {
            // A null manager yields null, so callers need only the one null check on the result.
            if (actionManager == null)
                return null;

            return actionManager.FindFUISAction(name);
        }

        public override void ActionPerform(string actionUniqueName)
        {
            // Base actions are handled first; only the sign action name then starts signing.
            base.ActionPerform(actionUniqueName);

            if (actionUniqueName == ActionSignButtonName)
            { _ActionSignObjects_Perform(); return; }           
        }
    }
}
