/*
 * Hosts a read-only grid of digital signatures for the document in the form's object holder and
 * runs signing, verification and signature extraction from its toolbar. Activate initializes a
 * signing manager once and reads whether the default provider packs file signatures as a single
 * package. ActivateRoutine then checks the license value and the signature type before reading
 * SignaturesValid, which starts a background check when no full check has finished. The signatures
 * container and the verifier are created lazily under a lock on the form, and _DisposeAll rebuilds
 * them together. Verifier events are marshalled to the UI thread through SynchronizeInvoker when
 * needed, repaint the grid, update the buttons and are raised again to OnSignaturesVerified
 * subscribers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.Cryptography.Inter;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DigitalSignature.Sign;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DigitalSignature.Verification;
using Dravodor.JalmeZo.Cryptography;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema;
using String = System.String;
using OID = DS.OID;
using DigitalSignatureContext = Dravodor.JalmeZo.Cryptography.Inter.DigitalSignatureContext;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using AdditionalInformationImageType = Dravodor.FUIS.Controls.AdditionalInformation.AdditionalInformationImageType;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DigitalSignature
{
	/// <summary>
	/// Derives from the generic object-container subform but turns off creating, deleting, opening
	/// and reference editing, so the grid only lists signature objects and offers the three
	/// signature actions.
	/// </summary>
	public class DigitalSignatureInplaceForm : ObjectContainerInplaceForm, IDigitalSignatureInplaceForm
	{
		public const string UniqName = "DigitalSignatureInplaceForm";
		/// <summary>
		/// License user value key; _IsDigitalSignatureInLicense parses the value stored under it as
		/// a boolean.
		/// </summary>
		private const string EDMSDigitalSignature = "EDMS_DigitalSignature";

		/// <summary>
		/// Toolbar actions created in InitializeActionsButtons; UpdateActionsButtons recomputes
		/// their Enabled and Visible states.
		/// </summary>
		protected Dravodor.FUIS.Action _ActionSignWithKey;
		protected Dravodor.FUIS.Action _ActionVerifySignatureWithKey;
		protected Dravodor.FUIS.Action _ActionExtractSignature;

		/// <summary>
		/// Cached license result: null until _IsDigitalSignatureInLicense first runs, and Shutdown
		/// sets it back to null so the license is read again later.
		/// </summary>
		private bool? _DigitalSignatureAvailable;

		private IJalmeZoSession _Session;
		private IObjectHolder _ObjectHolder;
		/// <summary>
		/// Resolved lazily from the holder's category in SignatureType; Shutdown resets it to
		/// Unspecified so the lookup runs again.
		/// </summary>
		private OID _SignatureType;
		/// <summary>
		/// Receives the view's previous column value provider when built; _AttachToGUI does nothing
		/// while this is null, so the grid is not bound before the columns have loaded.
		/// </summary>
		private DigitalSignatureViewColumnValueProvider _ColumnValueProvider;
		private AdditionalInformationControlHelper _WarningControlHelper;

		/// <summary>
		/// _FullCheckPerformed, _SignaturesContainer and _CheckState are read and written under
		/// lock(this) through their properties, because verifier callbacks can set them from a
		/// thread other than the UI thread.
		/// </summary>
		private bool _FullCheckPerformed = false;
		private IObjectContainer _SignaturesContainer = null;
		private SignatureState _CheckState = SignatureState.None;
		/// <summary>
		/// Becomes true only after Sign.Manager.Initialize succeeds in Activate; every action
		/// handler and every action's enabled state requires it.
		/// </summary>
		private bool _Initialized = false;
		/// <summary>
		/// Copied from the default provider's SignFileAsSinglePackage in Activate; the extract
		/// action can only be visible while this is true.
		/// </summary>
		private bool _ProviderAllowsSingleFileSignature = false;

		public DigitalSignatureInplaceForm()
		{
		}

		#region Protected/Private/Internal Members

		protected override string FormUniqueName
		{
			get
			{
				return UniqName;
			}
		}

		/// <summary>
		/// Null until Init has supplied an object holder; otherwise the holder's digital-signatures
		/// attribute.
		/// </summary>
		public override IAttributeDescriptionHolder ContainerAttribute
		{
			get
			{
				if (ObjectHolder == null)
					return null;

				return ObjectHolder[ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag].Attribute;
			}
		}

		/// <summary>
		/// Always reports false so virtual mode stays off, while assignments are still passed on to
		/// the base setter.
		/// </summary>
		public override bool VirtualityEnabled
		{
			get
			{
				return false;
			}
			set
			{
				base.VirtualityEnabled = value;
			}
		}

		/// <summary>
		/// This and the next four overrides have empty bodies, so the base append, create, delete
		/// and open behaviour never runs from this form.
		/// </summary>
		public override void AppendObjectsReferences()
		{
		}

		public override void CreateObject()
		{
		}

		public override void DeleteSelectedObjects()
		{
		}

		protected override void DoDeleteSelectedObjects(bool moveToWasteBasket, params OID[] objectOIDs)
		{
		}

		protected override void OpenOrChooseSelectedObjects()
		{
		}

		/// <summary>
		/// Adds the three signature actions after the base actions. Sign and verify show only an
		/// image, while extract shows an image and text.
		/// </summary>
		protected override void InitializeActionsButtons()
		{
			#region #3966 - wrong actions

			base.InitializeActionsButtons();
			_ActionSignWithKey = new Dravodor.FUIS.Action();
			_ActionSignWithKey.Name = "SignWithKey";
			_ActionSignWithKey.Description = Resource.SignWithKey;
			_ActionSignWithKey.Image = Resource.SignDigital;
			_ActionSignWithKey.Text = Resource.SignWithKey;
			_ActionSignWithKey.Perform += new EventHandler(_ActionSignWithKey_Perform);
			_ActionSignWithKey.DisplayStyle = ToolStripItemDisplayStyle.Image;

			_ActionVerifySignatureWithKey = new Dravodor.FUIS.Action();
			_ActionVerifySignatureWithKey.Name = "VerifySignatureWithKey";
			_ActionVerifySignatureWithKey.Description = Resource.VerifySignWithKey;
			_ActionVerifySignatureWithKey.Image = Resource.VerifyDigital;
			_ActionVerifySignatureWithKey.Text = Resource.VerifySignWithKey;
			_ActionVerifySignatureWithKey.DisplayStyle = ToolStripItemDisplayStyle.Image;
			_ActionVerifySignatureWithKey.Perform += new EventHandler(_ActionVerifySignatureWithKey_Perform);

		    _ActionExtractSignature = new Dravodor.FUIS.Action();
            _ActionExtractSignature.Name = "ExtractSignature";
            _ActionExtractSignature.Description = Resource.ExtractSignatureDescription;
            _ActionExtractSignature.Image = Resource.SignExtract;
            _ActionExtractSignature.Text = Resource.ExtractSignature;
            _ActionExtractSignature.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            _ActionExtractSignature.Perform += new EventHandler(_ActionExtractSignature_Perform);

			_ActionManager.AppendAction(_ActionSignWithKey);
			_ActionManager.AppendAction(_ActionVerifySignatureWithKey);
            _ActionManager.AppendAction(_ActionExtractSignature);
			#endregion
		}

        /// <summary>
        /// Only selected rows whose category is, or inherits from, the single-file signature
        /// category are used; when there are none, no folder dialog opens.
        /// </summary>
        void _ActionExtractSignature_Perform(object sender, EventArgs e)
        {
            OID[] selectedSingleFilesObjects = _GetSingleFileSelectedRecords();
            if (selectedSingleFilesObjects == null || selectedSingleFilesObjects.Length == 0)
            {
                return;
            }

            FolderBrowserDialog dlg = new FolderBrowserDialog();

            dlg.ShowNewFolderButton = true;
            dlg.Description = Resource.SelectFolderForSaveSignature;
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                string destinationFolder = dlg.SelectedPath;
                _ExtractSignatures(selectedSingleFilesObjects, destinationFolder);
            }
        }

        /// <summary>
        /// Opens a verifier context from the provider of a DigitalSignatureContext for the session
        /// and asks it, as an IFileSignVerifier, to write the records' signatures into the folder.
        /// Returns at once before Activate has initialized the form.
        /// </summary>
        private void _ExtractSignatures(OID[] records, string destinationFolder)
        {
            if (!_Initialized)
            {
                return;
            }

            try
            {
                DigitalSignatureContext dsContext = new DigitalSignatureContext(Session.Session);
                IProvider dsProvider = dsContext.Provider;
                IProviderContext providerContext = dsProvider.CreateProviderContext();
                // The context is created with a null argument, and the using block disposes it
                // even when extraction throws.
                using (IDigitalSignatureVerifierContext ctx = providerContext.CreateDigitalSignatureVerifierContext(null))
                {
                    IFileSignVerifier fileSignVerifier = ctx as IFileSignVerifier;
                    // A context that cannot extract files raises a CryptographyException, which
                    // the catch below handles like any other cryptography error.
                    if (fileSignVerifier == null)
                    {
                        throw new CryptographyException(Resource.NotSupportedOperation);
                    }

                    // The wait cursor covers only the extraction call.
                    using (new Dravodor.FUIS.SystemWaitCursor())
                    {
                        fileSignVerifier.ExtractSignatures(destinationFolder, records);
                    }
                }
            }
            catch (CryptographyException exception)
            {
                // Exceptions flagged DisplayingNotRequired are swallowed without any dialog. Every other
                // failure is reported to the user.
                if ((exception.Status & ExceptionStatus.DisplayingNotRequired) == 0)
                {
                    Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(exception.Message, exception.ToString(), Text);
                }
            }
            catch (Exception exception)
            {
                Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(exception.Message, exception.ToString(), Text);
            }
        }


		/// <summary>
		/// Empty body, so the base visibility rules never apply; UpdateActionsButtons sets
		/// visibility itself.
		/// </summary>
		protected override void _UpdateActionsVisibility(bool containerByObjectReferences, bool isObjectCreationInContainerAllowed)
		{			
		}

		/// <summary>
		/// Skipped while the form is not activated. Runs the base update first and then overrides
		/// its results for the generic and signature actions.
		/// </summary>
		protected override void UpdateActionsButtons()
		{
			if (!Activated)
				return;

			base.UpdateActionsButtons();
            #region #3955 - Убираем действия

            // Hidden on every call, after base.UpdateActionsButtons, so whatever the base set for
            // these actions is replaced.
            if (_ActionCreateObject != null)
            {
                _ActionCreateObject.Visible = false;
            }
            if (_ActionDeleteReference != null)
            {
                _ActionDeleteReference.Visible = false;
            }
            if (_ActionOpenObject != null)
            {
                _ActionOpenObject.Visible = false;
            }
            if (_ActionManageVirtuality != null)
            {
                _ActionManageVirtuality.Visible = false;
            }
            if (_ActionPreviewManage != null)
            {
                _ActionPreviewManage.Visible = false;
            }
            if (_ActionAppendReference != null)
            {
                _ActionAppendReference.Visible = false;
            }
            #endregion

            // Reading SignatureVerifier creates the verifier, and with it the signatures
            // container, if neither exists yet.
            bool busy = SignatureVerifier.IsBusy;

			if (_ActionSignWithKey != null)
			{
				// Sign and verify need a saved object (not IsNew), no check in progress, the
				// license flag and successful initialization.
				_ActionSignWithKey.Enabled = !IsNew && !busy && _IsDigitalSignatureInLicense && _Initialized;
			}

			if (_ActionVerifySignatureWithKey != null)
			{
				_ActionVerifySignatureWithKey.Enabled = !IsNew && !busy && _IsDigitalSignatureInLicense && _Initialized;
			}

            if (_ActionExtractSignature != null)
            {
                // Extract also needs single-file provider support and at least one qualifying
                // selected row. The selection is scanned only when every other condition already
                // holds.
                bool visible = _ProviderAllowsSingleFileSignature && !IsNew && !busy && _IsDigitalSignatureInLicense && _Initialized;
                if (visible)
                {
                    OID[] selectedSingleFilesObjects = _GetSingleFileSelectedRecords();
                    if (selectedSingleFilesObjects == null || selectedSingleFilesObjects.Length == 0)
                    {
                        visible = false;
                    }
                }

                _ActionExtractSignature.Visible = visible;
            }

		}

        /// <summary>
        /// Walks the selection from GetFirstSelectedIndex through GetNextSelectedIndex until -1,
        /// asking for each object's categories one object at a time. Returns null when nothing is
        /// selected and an empty array when no selected row qualifies, and callers treat both the
        /// same way. Example: rows 2 and 5 selected, only row 5 a single-file signature, gives an
        /// array holding row 5's OID.
        /// </summary>
        private OID[] _GetSingleFileSelectedRecords()
        {
            ISelectionProvider3 selection = ObjectContainerView.Selection;
            if (selection == null || selection.GetSelectedRowCount() == 0)
            {
                return null;
            }

            List<OID> selectedSingleFilesObjects = new List<OID>();
            int index = selection.GetFirstSelectedIndex();
            // The do-while reads the first index without checking it, relying on the non-zero
            // selected row count above.
            do
            {
                OID objectID = selection.GetObjectOID(index);

                ICategoryDescriptionHolder[] categories;
                categories = _Session.CategoriesManager.GetObjectsCategories(new OID[] { objectID });
                // Only the first entry is checked because exactly one OID is passed.
                if (categories != null && categories[0] != null && categories[0].IsOrInheritedFrom(Categories.SingleFileObjectDigitialSignature))
                {
                    selectedSingleFilesObjects.Add(objectID);
                }

                index = selection.GetNextSelectedIndex(index);
            } while (index != -1);

            return selectedSingleFilesObjects.ToArray();
        }

		/// <summary>
		/// Computed once and cached. A missing holder, an empty value or text that bool.TryParse
		/// rejects all give false. Because false is cached even when _ObjectHolder is null, a read
		/// before Init keeps false until Shutdown clears the cache.
		/// </summary>
		private bool _IsDigitalSignatureInLicense
		{
			get
			{
				if (!_DigitalSignatureAvailable.HasValue)
				{
					bool available = false;
					if (_ObjectHolder != null)
					{
						string digitalSignatureLicenseValue = _ObjectHolder.Session.Session.LicensingManager.GetLicenseUserValue(EDMSDigitalSignature);
						if (!String.IsNullOrEmpty(digitalSignatureLicenseValue))
						{
							// On a parse failure TryParse sets available to false.
							bool.TryParse(digitalSignatureLicenseValue, out available);
						}
					}

					_DigitalSignatureAvailable = available;
				}

				return _DigitalSignatureAvailable.Value;
			}
		}

		/// <summary>
		/// Set to true when the verifier reports that all signatures are checked, and set to false
		/// by _DisposeAll.
		/// </summary>
		private bool FullCheckPerformed
		{
			get
			{
				bool result = false;

				lock (this)
				{
					result = _FullCheckPerformed;
				}

				return result;
			}
			set
			{
				lock (this)
				{
					_FullCheckPerformed = value;
				}
			}
		}

		/// <summary>
		/// Returns the current state without waiting: any state other than Valid gives false. While
		/// no full check has finished, a false result also starts one, so the answer can turn true
		/// after OnSignaturesVerified fires.
		/// </summary>
		public bool SignaturesValid
		{
			get
			{
				bool result = CheckState == SignatureState.Valid;
				if (!result && !FullCheckPerformed)
				{
					//перепроверка ЭЦП только для записи
					_StartSignatureCheck();
				}
				return result;
			}
		}

		/// <summary>
		/// Keeps the session and holder that the license, signature type, container and signing
		/// code read later; Shutdown clears both.
		/// </summary>
		protected override void Init(IObjectHolder objectHolder, IObjectSite objectSite, bool creation)
		{
			base.Init(objectHolder, objectSite, creation);

			_Session = objectHolder.Session;
			_ObjectHolder = objectHolder;
		}

		/// <summary>
		/// On first read, GetAssociatedSignatureType resolves the type from the holder's category,
		/// and the result is cached. If the result is still empty or unspecified, the lookup
		/// repeats on every read.
		/// </summary>
		public OID SignatureType
        {
			get
			{
				if (_SignatureType.IsEmptyOrUnspecified())
				{
					Sign.Manager signManager = new Sign.Manager(_Session);
					SignatureType sType = new SignatureType(_Session);
					_SignatureType = sType.GetAssociatedSignatureType(_ObjectHolder.CategoryId);
				}
				return _SignatureType;
			}
            set
            {
                _SignatureType = value;
            }
		}

		#endregion

		#region ColumnValueProvider

		/// <summary>
		/// Runs only while the field is null, so the view's provider is wrapped once until Shutdown
		/// clears the field.
		/// </summary>
		private void _InstallColumnValueProvider()
		{
            if (_ColumnValueProvider == null)
            {
                _ColumnValueProvider = new DigitalSignatureViewColumnValueProvider(ObjectContainerView, ObjectContainerView.ColumnValueProvider);
                ObjectContainerView.ColumnValueProvider = _ColumnValueProvider;
            }
		}

		/// <summary>
		/// Created lazily on first use. Deactivate and Shutdown test the field directly so they do
		/// not create a helper just to hide it.
		/// </summary>
		public AdditionalInformationControlHelper WarningControlHelper
		{
			get
			{
				if (_WarningControlHelper == null)
				{
					_WarningControlHelper = new AdditionalInformationControlHelper(this);					
				}
				return _WarningControlHelper;
			}
		}

		#endregion

		#region Signatures container

		/// <summary>
		/// Opened on first read under lock(this) and kept until _DisposeObjectContainer clears it,
		/// so the verifier and the grid work with the same container.
		/// </summary>
		private IObjectContainer SignaturesContainer
		{
			get
			{
				lock (this)
				{
					if (_SignaturesContainer == null)
						_SignaturesContainer = _GetSignaturesContainer();
					return _SignaturesContainer;
				}
			}
		}

        /// <summary>
        /// Builds the parent list from the holder's own id plus the sub-objects the helper returns
        /// for the current signature type. It then opens one container over the
        /// ObjectDigitalSignatures property of all of them. The root id is always included, even
        /// when no linked objects come back.
        /// </summary>
        private IObjectContainer _GetSignaturesContainer()
        {
	        OID rootId = _ObjectHolder.Id;
            SignatureHelper helper = new SignatureHelper(_Session);

			// Keys use the OID equality comparer, so the root and linked ids are matched by OID
			// value.
			Dictionary<OID, OID> allForVerifying = new Dictionary<OID, OID>(OIDConverter.EqualityComparer.Instance);
			allForVerifying[rootId] = rootId;
	        OID[] linkedForVerifying = helper.GetSubObjectsForVerifySignature(_ObjectHolder, SignatureType);
			if (linkedForVerifying.Length > 0)
			{
				allForVerifying.FillDictionary(linkedForVerifying);
			}

			OID[] oidsID = allForVerifying.GetKeyArray();
	        IObjectContainer result = _Session.OpenMultiParentChildrenObjectsContainer(oidsID, new DS.TPropertyTag[] { PropertyTags.ObjectDigitalSignatures });
            return result;
        }

		//Разбираемся со старым контейнером.
		private void _DisposeObjectContainer()
		{
			// The grid is detached before disposal so the view stops referring to the container
			// being released.
			ObjectContainerView.ObjectContainer = null;
			Disposable.TryDisposeAndClear(ref _SignaturesContainer);
		}

		//Возвращаем контейнер объектов для подформы.
		protected override IObjectContainer _GetObjectContainer(bool searchInSubObjects, IAttributeDescriptionHolder containerAttribute)
		{
			// Ignores both arguments and returns the lazily built signatures container.
			return SignaturesContainer;
		}

		#endregion

		#region Events

		/// <summary>
		/// Starts as None, is set from verifier results and is reset to None by _DisposeAll.
		/// </summary>
		public SignatureState CheckState
		{
			get
			{
				SignatureState result = SignatureState.None;

				lock (this)
				{
					result = _CheckState;
				}

				return result;
			}
			internal set
			{
				lock (this)
				{
					_CheckState = value;
				}
			}
		}

		/// <summary>
		/// Backing delegate for OnSignaturesVerified.
		/// </summary>
		private SignaturesVerified nd;
		private IVerifier _Verifier;

        /// <summary>
        /// Add and remove combine or remove against a snapshot of nd and retry when
        /// Interlocked.CompareExchange finds that another thread changed it in the meantime, so
        /// concurrent subscriptions are not lost.
        /// </summary>
        public event SignaturesVerified OnSignaturesVerified
        {
            add
            {
                SignaturesVerified newDelegate;
                SignaturesVerified compDelegate;
                do
                {
                    compDelegate = this.nd;
                    newDelegate = compDelegate;
                    newDelegate = (SignaturesVerified)System.Delegate.Combine(newDelegate, value);
                } while ((SignaturesVerified)System.Threading.Interlocked.CompareExchange<SignaturesVerified>(ref nd, newDelegate, compDelegate) != compDelegate);
            }
            remove
            {
                SignaturesVerified newDelegate;
                SignaturesVerified compDelegate;
                do
                {
                    compDelegate = this.nd;
                    newDelegate = compDelegate;
                    newDelegate = (SignaturesVerified)System.Delegate.Remove(newDelegate, value);
                } while ((SignaturesVerified)System.Threading.Interlocked.CompareExchange<SignaturesVerified>(ref nd, newDelegate, compDelegate) != compDelegate);
            }
        }

		//Вызывается медленная проверка всех ЭЦП.		
		private void _FireOnSignaturesVerified()
		{
			// Acts only when there are subscribers. It raises the event with the current
			// CheckState and then hides the warning unless that state is Invalid. With no
			// subscribers the warning stays as it is.
			if (nd != null)
			{
				nd(this, new SignaturesVerifyEventArgs(CheckState));
				if (CheckState != SignatureState.Invalid)
				{
					WarningControlHelper.Hide();					
				}
			}
		}

		/// <summary>
		/// Stores the final state and marks the full check as done before notifying, so a
		/// SignaturesValid read in a handler sees the result and does not start another check.
		/// </summary>
		private void _Verifier_OnSignaturesVerified(object sender, SignaturesVerifyEventArgs e)
		{
			CheckState = e.State;
			FullCheckPerformed = true;
			_DoInvokeFireOnSignaturesVerified();
		}

		/// <summary>
		/// Calls itself again on the UI thread when it runs on another thread and the form handle
		/// exists. If the handle is not created yet, it runs on the calling thread.
		/// </summary>
		private void _DoInvokeFireOnSignaturesVerified()
		{
			if (this.InvokeRequired && this.Created)
			{
				SynchronizeInvoker.VoidInvoker vi = delegate()
				{
					_DoInvokeFireOnSignaturesVerified();
				};
				SynchronizeInvoker.Invoke(this, vi);
			}
			else
			{
				if (Activated)
				{
					UpdateActionsButtons();
				}
				_FireOnSignaturesVerified();
			}            
		}

		/// <summary>
		/// Repaints the grid for every finished signature and shows the warning as soon as any
		/// signature comes back Invalid.
		/// </summary>
		private void _Verifier_OnSignatureVerified(object sender, SignatureVerifyEventArgs e)
		{
			_DoInvalidateDataGridView();

			if (e.State == SignatureState.Invalid)
			{
				WarningControlHelper.Show(Resource.SomeSignaturesInvalid, AdditionalInformationImageType.Warning);
			}
		}

		private void _Verifier_OnSignatureVerifyStarting(object sender, SignatureVerifyEventArgs e)
		{
			_DoInvalidateDataGridView();
		}

		/// <summary>
		/// Uses the same marshalling as _DoInvokeFireOnSignaturesVerified, and repaints only while
		/// the form is activated.
		/// </summary>
		private void _DoInvalidateDataGridView()
		{
			bool created = this.Created;

			if (this.InvokeRequired && created)
			{
				SynchronizeInvoker.VoidInvoker invoker = delegate()
				{
					_DoInvalidateDataGridView();
				};
				SynchronizeInvoker.Invoke(this, invoker);
			}
			else if (Activated)
				ObjectContainerView.DataGridView.Invalidate();
		}

		#endregion

		#region Colums handling

		protected override void OnAfterColumnsLoad(EventArgs e)
		{
			base.OnAfterColumnsLoad(e);
			_InitializeColumns();
		}

		/// <summary>
		/// Rebuilds the columns on every load. It adds an icon column, then author, acting author,
		/// creation time and signed object from the signature category, and the DS type from the
		/// external category. It throws if fewer than two categories come back, while a null entry
		/// only skips its columns.
		/// </summary>
		private void _InitializeColumns()
		{
			ObjectContainerView.Columns.Clear();
			_InstallColumnValueProvider();

			ICategoryDescriptionHolder[] categories;
            categories = _Session.CategoriesManager.GetCategories(new OID[] { Categories.ObjectDigitialSignature, Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema.ObjectDigitalSignature.Category.OID });
			if (categories == null || categories.Length < 2)
			{
				throw new InvalidOperationException("categories == null || categories.Length < 2");
			}

			// A null attribute leaves the icon column unbound to any property.
			var imgColumn = ObjectContainerView.Columns.Add((IAttributeDescriptionHolder)null, typeof(DataGridViewImageColumn));

			imgColumn.Width = 20;
			imgColumn.Resizable = false;
			imgColumn.DisplayFlags = DisplayFlags.Icon;
			imgColumn.DisplayImage = Resource.ImageCategory;
			imgColumn.DisplayName = Resource.FlagIconDisplayName;

			if (categories[0] != null)
			{
				var column = ObjectContainerView.Columns.Add(categories[0][PropertyTags.ObjectSignatureAuthor], typeof(DataGridViewTextBoxColumn));
				column.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

				column = ObjectContainerView.Columns.Add(categories[0][PropertyTags.SignatureActingAuthor], typeof(DataGridViewTextBoxColumn));
				column.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

				column = ObjectContainerView.Columns.Add(categories[0][Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCreationTime], typeof(DataGridViewTextBoxColumn));
				column.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

				column = ObjectContainerView.Columns.Add(categories[0][PropertyTags.SignedObject], typeof(DataGridViewTextBoxColumn));
				column.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			}

			if (categories[1] != null)
			{
				var column = ObjectContainerView.Columns.Add(categories[1][Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema.ObjectDigitalSignature.Attributes.DSType.Tag], typeof(DataGridViewTextBoxColumn));
				column.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			}

            // Binds the container and state calculator without checking activation, now that the
            // column value provider exists.
            _AttachToGUI(false);
		}

		#endregion

		#region Activate/Deactivate

		/// <summary>
		/// Initialization runs once. On FileNotFoundException or CryptographyException from
		/// Initialize, _Initialized stays false, a warning is shown and the next Activate tries
		/// again. _Initialized is set before the provider is read, so a CryptographyException there
		/// leaves the form initialized but without extract support and skips the button update.
		/// </summary>
		public override void Activate()
		{
			base.Activate();

			if (_Initialized)
				return;

			Sign.Manager signManager = new Sign.Manager(ObjectHolder.Session);
			try
			{
				signManager.Initialize(ObjectHolder);
				_Initialized = true;

				Dravodor.JalmeZo.Cryptography.Manager dsManager = new Dravodor.JalmeZo.Cryptography.Manager(ObjectHolder.Session.Session);
				using (IProvider provider = dsManager.CreateDefaultProviderInstance())
				{
					_ProviderAllowsSingleFileSignature = provider.SignFileAsSinglePackage;
				}

				UpdateActionsButtons();
			}
			catch (System.IO.FileNotFoundException exception)
			{
				WarningControlHelper.Show(exception.Message, AdditionalInformationImageType.Warning);
			}
			catch (CryptographyException exception)
			{
				WarningControlHelper.Show(exception.Message, AdditionalInformationImageType.Warning);
			}
		}

		/// <summary>
		/// Only the warning is hidden; the container, verifier and cached values stay for the next
		/// activation.
		/// </summary>
		public override void Deactivate()
		{
			base.Deactivate();
			if (_WarningControlHelper != null)
			{
				_WarningControlHelper.Hide();
			}
		}

		//Вызывается до отображения самой подформы - получаем старые значения
		protected override void ActivateRoutine()
		{
			// Stops with a warning when the license flag is false or no signature type is known.
			// Otherwise it prepares a hidden warning and reads SignaturesValid, whose value is
			// discarded, to start the background check.
			base.ActivateRoutine();

			if (!_IsDigitalSignatureInLicense)
			{
				WarningControlHelper.Show(Resource.NoDigitalSignature, AdditionalInformationImageType.Warning);
				return;
			}

			if (SignatureType.IsEmptyOrUnspecified())
			{
				WarningControlHelper.Show(Resource.CannotDetermineDSType, AdditionalInformationImageType.Warning);
				return;
			}
			WarningControlHelper.CreateHidden();

			bool temp = SignaturesValid;			
		}

		#endregion

		#region Actions handling

		/// <summary>
		/// Saves the document first, and an Ignored save status cancels signing. The old container
		/// is released and a fresh one attached before signing. Without an ObjectSite the document
		/// is signed without saving. Errors are shown unless flagged DisplayingNotRequired.
		/// </summary>
		protected virtual void _ActionSignWithKey_Perform(object sender, EventArgs e)
		{
			if (!_Initialized)
				return;

			if (ObjectSite != null)
			{
				//Сахраним документ, который мы хотим подписывать                                
				ActionStatus status = ObjectSite.SaveObject();
				if (status == ActionStatus.Ignored)
					return;

				//Разбираемся со старым контейнером
				_DisposeObjectContainer();
                _AttachToGUI(false);
			}

			try
			{
				Sign.Manager dsManager = new Sign.Manager(_Session);

				dsManager.Sign(_ObjectHolder, SignatureType);
			}
		    catch (CryptographyException exception)
		    {
                if ((exception.Status & ExceptionStatus.DisplayingNotRequired) == 0)
                {
                    Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(exception.Message, exception.ToString(), Text);
                }
            }
			catch (Exception exception)
			{
				Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(exception.Message, exception.ToString(), Text);
			}
		}

		/// <summary>
		/// Returns silently when the form is not initialized, when prerequisites fail or while a
		/// check is running. Otherwise it drops the verifier, container and state, reads
		/// SignaturesValid to create a fresh verifier and start a check, and then binds the new
		/// container and state calculator to the grid.
		/// </summary>
		protected virtual void _ActionVerifySignatureWithKey_Perform(object sender, EventArgs e)
		{
			try
			{
				if (!_Initialized)
					return;

				if (!SignatureDialogsHelper.CheckDigitalSignaturePrerequisties(_Session))
				{
					return;
				}

				if (SignatureVerifier.IsBusy)
				{
					return;
				}

				//Разбираемся со старыми переменными
				_DisposeAll();
                bool temp = SignaturesValid;

				_AttachToGUI(false);

			}
            catch (CryptographyException exception)
            {
                if ((exception.Status & ExceptionStatus.DisplayingNotRequired) == 0)
                {
                    Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(exception.Message, exception.ToString(), Text);
                }
            }
            catch (Exception exception)
            {
                Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(exception.Message, exception.ToString(), Text);
            }
		}

        /// <summary>
        /// Does nothing until the columns have installed the provider, or when checkForActivated is
        /// true and the form is inactive. Reading SignatureVerifier and SignaturesContainer here
        /// creates them if needed.
        /// </summary>
        private void _AttachToGUI(bool checkForActivated)
        {
            if (_ColumnValueProvider == null)
                return;

            if (checkForActivated)
            {
                if (!Activated)
                {
                    return;
                }
            }

            _ColumnValueProvider.SignaturesStatesCalculator = SignatureVerifier.States;
            ObjectContainerView.ObjectContainer = SignaturesContainer;
        }

		private void _DisposeAll()
		{
			// The verifier goes first, unsubscribed before disposal, and then the container. State
			// and the full-check flag are reset so the next SignaturesValid read starts a new
			// check.
			_DisposeVerifier();
			_DisposeObjectContainer();
			CheckState = SignatureState.None;
			FullCheckPerformed = false;
		}

        /// <summary>
        /// Created under lock(this) from the container's object OIDs and subscribed to all three
        /// verifier events. The nested SignaturesContainer read takes the same lock again, which a
        /// Monitor lock allows on the thread that already holds it.
        /// </summary>
        private IVerifier SignatureVerifier
        {
            get
            {
                lock (this)
                {
                    if (_Verifier == null)
                    {
                        OID[] sortedOIDs = SignaturesContainer.GetObjectOIDs(0, true);
						_Verifier = new Verifier(_Session.Session, sortedOIDs);
                        _Verifier.OnSignatureVerifyStarting += new SignatureVerify(_Verifier_OnSignatureVerifyStarting);
                        _Verifier.OnSignatureVerified += new SignatureVerify(_Verifier_OnSignatureVerified);
                        _Verifier.OnSignaturesVerified += new SignaturesVerified(_Verifier_OnSignaturesVerified);
                    }
                    return _Verifier;
                }
            }
        }

		private void _DisposeVerifier()
		{
			lock (this)
			{
			    if (_Verifier != null)
			    {
					// Removal uses new delegate instances; delegate equality compares target and
					// method, so these match the handlers added in SignatureVerifier.
					_Verifier.OnSignatureVerifyStarting -= new SignatureVerify(_Verifier_OnSignatureVerifyStarting);
					_Verifier.OnSignatureVerified -= new SignatureVerify(_Verifier_OnSignatureVerified);
					_Verifier.OnSignaturesVerified -= new SignaturesVerified(_Verifier_OnSignaturesVerified);
					Disposable.TryDisposeAndClear(ref _Verifier);
			    }
			}
		}

		#endregion

		#region Methods from original IDigitalSignatureInplaceForm

		/// <summary>
		/// Always false here; subclasses can override it.
		/// </summary>
		protected virtual bool ImportEnabled
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Without the license flag or a known signature type, no check starts and this path does
		/// not create the verifier.
		/// </summary>
		private void _StartSignatureCheck()
		{
			if (!_IsDigitalSignatureInLicense)
			{
				return;
			}

			if (SignatureType.IsEmptyOrUnspecified())
			{
				return;
			}

			SignatureVerifier.StartCheck();
		}

		#endregion

		//Подформа выходит из моды - сбрасываем внутренний контекст.
		public override void Shutdown()
		{
			// Hides the warning before base shutdown. Then it clears every cached value, from the
			// license and signature type through the session, holder, provider flag and column
			// provider to the verifier and container, so the next Init and Activate start over.
			if (_WarningControlHelper != null)
			{
				_WarningControlHelper.Hide();
			}
            base.Shutdown();
			_Initialized = false;
			_DigitalSignatureAvailable = null;
			_SignatureType = OIDConverter.Unspecified;
			_Session = null;
			_ObjectHolder = null;
			_ColumnValueProvider = null;
			_ProviderAllowsSingleFileSignature = false;
			_DisposeAll();
		}

        protected override void ObjectContainerContextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling the Opening event keeps the container's context menu from ever showing.
            e.Cancel = true;
        }
    }
}
