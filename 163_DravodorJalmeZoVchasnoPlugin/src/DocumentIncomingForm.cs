/*
 * Shows the state of an incoming document handled by the external module named Vchasno, and lets
 * the user approve, reject, refresh or add signatures to it. _UpdateInheritanceSettings reads the
 * document's status, rejection and sending properties. It sets four flags that decide which
 * actions are enabled, and writes a warning message through _ShowInformation, which then calls
 * UpdateActionsButtons to apply the flags to the actions. ActionPerform routes action names to
 * four handlers. Each handler saves the object first, calls the module's IDocumentManager
 * interface and reports the result or any error in a dialog. The warning helper is created in
 * ActivateRoutine, and nothing is shown or recalculated while it is null.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DS;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;

using Dravodor.JalmeZo.ExternalModules.Vchasno.Interfaces;
using Dravodor.JalmeZo.ExternalModules.Vchasno.Schema;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

using Dravodor.FUIS;
using Dravodor.FUIS.Controls.AdditionalInformation;
using Dravodor.FUIS.ErrorUI;
using AdditionalInformationControlHelper = Dravodor.FUIS.Controls.AdditionalInformation.AdditionalInformationControlHelper;
using OID = DS.OID;

namespace Dravodor.JalmeZo.Vchasno.Plugin
{
	/// <summary>
	/// ToolboxItem(false) keeps the control out of the designer toolbox, and Browsable(false) hides
	/// it from property browsing.
	/// </summary>
	[System.ComponentModel.ToolboxItem(false)]
	[System.ComponentModel.Browsable(false)]
	public class DocumentIncomingForm : BasePropertiesControl
	{
		/// <summary>
		/// Returned by FormUniqueName. It equals DocumentIncomingFormInfo.UniqueName because both
		/// take the full type name of this class.
		/// </summary>
		public static string UniqueName = typeof(DocumentIncomingForm).FullName;
		/// <summary>
		/// These four names are the keys that UpdateActionsButtons and ActionPerform look up, so
		/// they must match the names registered in DocumentIncomingFormInfo.ActionInfos. An action
		/// renamed on only one side is neither enabled nor handled by this form.
		/// </summary>
		public static string ActionRejectName = "RejectVchasno";
		public static string ActionApproveName = "ApproveVchasno";
		public static string ActionRefreshName = "RefreshStatusVchasno";
		public static string ActionAddSignature = "DocumentIncomingForm.ActionAddSignature";
		/// <summary>
		/// Created in ActivateRoutine and bound to Parent. While it is null,
		/// _UpdateInheritanceSettings and _ShowInformation return at once.
		/// </summary>
		private AdditionalInformationControlHelper _WarningControlHelper;
		/// <summary>
		/// These hold the enabled state of the four actions. _UpdateInheritanceSettings resets and
		/// recomputes them on each run, and UpdateActionsButtons applies them.
		/// </summary>
		private bool _ShowApproveCommand, _ShowRejectCommand, _ShowRefreshCommand, _ShowAddSignature;
		private System.ComponentModel.IContainer components;

		public DocumentIncomingForm()
		{
			InitializeComponent();
			// Runs after InitializeComponent so the font is applied to the control once its
			// components exist.
			FontApplier.ApplyFont(this);
		}

		protected override string FormUniqueName { get { return UniqueName; } }
		/// <summary>
		/// The setter discards any value, so the icon is always the resource icon.
		/// </summary>
		public override Icon FormIcon 
		{ 
			get
			{
				return Resource.icon_Vchasno;
			}
			set
			{
			}
		}

		protected override void ActivateRoutine()
		{
			// The helper is created before the base routine runs, so it already exists for
			// whatever the base activation triggers.
			_WarningControlHelper = new AdditionalInformationControlHelper(Parent);
			base.ActivateRoutine();
		}

		public override void Activate()
		{
			base.Activate();
			
			// Pending edits are saved before the status is read. If saving fails, the shown
			// message and enabled actions stay as they were.
			if (ObjectSite != null)
				if (ObjectSite.SaveObject() == ActionStatus.Failed)
					return;
			
			_UpdateInheritanceSettings();
		}

		private void _UpdateInheritanceSettings()
		{
			// Without the helper there is nowhere to show the message, and the flags would never
			// be applied, so nothing is recalculated.
			if (_WarningControlHelper == null)
				return;
			
			// All four flags start false, so an early return below leaves all four actions
			// disabled.
			_ShowAddSignature = _ShowRejectCommand = _ShowApproveCommand = _ShowRefreshCommand =  false;
			
			// The status is read on its own first. An empty result, or a result carrying another
			// tag, is treated as not being such a document, and only a message is shown.
			ObjectProperty[] oProps = ObjectHolder.Session.ObjectDataManager.GetProperties(ObjectHolder.Id, new TPropertyTag[] {BaseDocumentIncoming.Attributes.StatusDocument.Tag});
			if (oProps == null || oProps.Length == 0) {
				_ShowInformation(Resource.NotDocumentVchasno);
				return;
			}
			
			if(oProps[0].PropertyTag.IsEquals(BaseDocumentIncoming.Attributes.StatusDocument.Tag) == false) {
				_ShowInformation(Resource.NotDocumentVchasno);
				return;
			}

			string status = oProps[0].Value.GetstrVal();
			// DateTime.MinValue and empty strings stand for values not read. Later, a sendingTime
			// other than MinValue selects the "already sent" branches, and refusalTime selects
			// which rejection message appears.
			DateTime refusalTime = DateTime.MinValue;
			string refusedPerson = string.Empty;
			string rejectReason = string.Empty;
			DateTime sendingTime = DateTime.MinValue;
			string sendingPerson = string.Empty;
			// The five results are used by position, in the order requested. Each slot is taken
			// only when its tag matches the requested one; otherwise the default set above
			// remains.
			ObjectProperty[] oProperties = ObjectHolder.Session.ObjectDataManager.GetProperties(ObjectHolder.Id, new TPropertyTag[] {BaseDocumentIncoming.Attributes.TimeDocumentRejection.Tag,
																																																																	BaseDocumentIncoming.Attributes.EmployeeWhoRejectedDocument.Tag, 
																																																																	BaseDocumentIncoming.Attributes.RejectionText.Tag,
																																																																	BaseDocumentIncoming.Attributes.TimeSendingDigitalSignature.Tag,
																																																																	BaseDocumentIncoming.Attributes.EmployeeWhoSentDigitalSignature.Tag});
			// Times are stored as Windows file-time values and are converted to local DateTime
			// values for the message text.
			if (oProperties[0].PropertyTag.IsEquals(BaseDocumentIncoming.Attributes.TimeDocumentRejection.Tag))
				refusalTime = DateTime.FromFileTime(oProperties[0].Value.GettVal()).ToLocalTime();
			
			// The employee is stored as an object id and shown by its display name.
			if (oProperties[1].PropertyTag.IsEquals(BaseDocumentIncoming.Attributes.EmployeeWhoRejectedDocument.Tag))
				refusedPerson = ObjectHolder.Session.GetObjectDisplayName(oProperties[1].Value.GetoidVal());
			
			if (oProperties[2].PropertyTag.IsEquals(BaseDocumentIncoming.Attributes.RejectionText.Tag))
				rejectReason = oProperties[2].Value.GetstrVal();
			
			if (oProperties[3].PropertyTag.IsEquals(BaseDocumentIncoming.Attributes.TimeSendingDigitalSignature.Tag))
				sendingTime = DateTime.FromFileTime(oProperties[3].Value.GettVal()).ToLocalTime();
			
			if (oProperties[4].PropertyTag.IsEquals(BaseDocumentIncoming.Attributes.EmployeeWhoSentDigitalSignature.Tag))
				sendingPerson = ObjectHolder.Session.GetObjectDisplayName(oProperties[4].Value.GetoidVal());
			
			// Refresh is enabled for every document that has a status, including codes that reach
			// the default branch.
			_ShowRefreshCommand = true;
			// Each branch sets its flags before calling _ShowInformation, because that call
			// applies them. For example, "7002" with a sending time enables Add signature and
			// Refresh and shows the sent-signatures text with that time and person. With no
			// sending time it enables Approve, Reject and Refresh instead.
			switch (status) {
				case "7002":
				case "7004":
				case "7007":
					if (sendingTime != DateTime.MinValue)
					{
						_ShowAddSignature = true;
						_ShowInformation(string.Format(Resource.DigitalSignaturesSendedText, sendingTime, sendingPerson));
					}
					else
					{
						_ShowApproveCommand = _ShowRejectCommand = true;
						_ShowInformation(Resource.AwaitingYourSignatureText);
					}
					break;
				// Reject stays disabled here. Approve is offered only while no signature has been
				// sent. The message names the rejecting user, time and reason only when a
				// rejection time was read.
				case "7006":
					if (sendingTime == DateTime.MinValue)
						_ShowApproveCommand = true;
					else _ShowAddSignature = true;
					
					if (refusalTime != DateTime.MinValue)
						_ShowInformation(string.Format(Resource.DocumentRejectedUserText, refusalTime, refusedPerson, rejectReason));
					else _ShowInformation(Resource.DocumentRejectedInVchasno);
					break;
				// Only Add signature and Refresh are enabled for this status.
				case "7008":
					_ShowAddSignature = true;
					_ShowInformation(Resource.AllSignaturesArePresent);
					break;
				case "7010":
					if (sendingTime != DateTime.MinValue) {
						_ShowAddSignature = true;
						_ShowInformation(string.Format(Resource.WaitingForSignaturesOfOtherContragents, sendingTime, sendingPerson));
					}
					else {
						_ShowApproveCommand = _ShowRejectCommand =  true;
						_ShowInformation(Resource.AwaitingYourSignature);
					}
					break;
				// Without a sending time, only Refresh is enabled for this status.
				case "7003":
					if (sendingTime != DateTime.MinValue) {
						_ShowAddSignature = true;
						_ShowInformation(string.Format(Resource.DocumentNotSignedOwnerAndExistYourSignText, sendingTime, sendingPerson));
					}
					else {
						_ShowInformation(Resource.DocumentNotSignedOwnerText);
					}
					break;
				// Any other code is inserted into the message text, with only Refresh enabled.
				default: _ShowInformation(string.Format(Resource.ContactAdminForInfoText, status));
					break;
			}
		}
		
		private void _ShowInformation(string message)
		{
			if (_WarningControlHelper == null)
				return;
			// The same warning control from the helper is reused for every message.
			var control = _WarningControlHelper.GetAdditionalInformationControl(AdditionalInformationImageType.Warning);
			FontApplier.ApplyFont(control);
			// An unchanged message is first replaced by an empty one, so the Show call below
			// always receives text that differs from the current label.
			if (string.Compare(control.Label.Text, message) == 0)
				_WarningControlHelper.Show(string.Empty, AdditionalInformationImageType.Warning);
			// An empty link area leaves no part of the label acting as a link.
			control.Label.LinkArea = new LinkArea(0, 0);
			_WarningControlHelper.Show(message, AdditionalInformationImageType.Warning);			
			// This call is what applies the flags set by _UpdateInheritanceSettings to the
			// actions.
			UpdateActionsButtons();
		}
		
		/// <summary>
		/// The base update runs first. Then the enabled state of the four actions is overridden
		/// from the flags, and any action not found by name is skipped.
		/// </summary>
		protected override void UpdateActionsButtons()
		{
			base.UpdateActionsButtons();
			IAction action = _FindActionByName(ActionApproveName);
			if (action != null)
				action.Enabled = _ShowApproveCommand;
			
			action = _FindActionByName(ActionRejectName);
			if (action != null)
				action.Enabled = _ShowRejectCommand;
			
			action = _FindActionByName(ActionRefreshName);
			if (action != null)
				action.Enabled = _ShowRefreshCommand;
			
			action = _FindActionByName(ActionAddSignature);
			if (action != null)
				action.Enabled = _ShowAddSignature;
		}
		
		private IAction _FindActionByName(string name)
		{
			// With no action manager every lookup yields null, so UpdateActionsButtons changes
			// none of the four actions.
			if (_ActionManager == null)
				return null;
			return _ActionManager.FindAction(name);
		}

		/// <summary>
		/// Approves the document. The user picks a signature and a stamp from those attached to the
		/// document's file object, the module adds them, and then the state is re-read. Any
		/// exception, including the two thrown below, is shown in an error form instead of
		/// propagating.
		/// </summary>
		private void _ActionAccept_Perform()
		{
			try
			{
				if (ObjectSite != null)
					if (ObjectSite.SaveObject() == ActionStatus.Failed)
						return;
					
				// The File property holds the object id of the attached file. That file's
				// DigitalSignatures children are the candidates offered in the chooser.
				ObjectProperty[] oProps = ObjectHolder.Session.ObjectDataManager.GetProperties(ObjectHolder.Id, new TPropertyTag[] {BaseDocumentIncoming.Attributes.File.Tag});
				if (oProps == null || oProps.Length == 0 || oProps[0].PropertyTag.IsEquals(BaseDocumentIncoming.Attributes.File.Tag) == false)
					throw new JalmeZoException(Resource.NotDocumentVchasno);
				
				OID OIDItem = oProps[0].Value.GetoidVal();
				OID[] oAllDigitalSignatures = ObjectHolder.Session.ObjectDataManager.GetChildren(new OID[1] {OIDItem}, 
				                                                               new TPropertyTag[] { ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag}, new TableRestriction());
				
				if (oAllDigitalSignatures == null || oAllDigitalSignatures.Length == 0)
					throw new JalmeZoException(Resource.NoDigitalSignaturesFoundText);
				
				// These stay Unspecified unless the chooser closes with OK.
				OID idCertificate = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
				OID idStamp = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
				
				using (ChooseDigitalSignaturesForm chooseDigitalSignaturesForm = new ChooseDigitalSignaturesForm(ObjectHolder.Session.Session, oAllDigitalSignatures, Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified, Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified))
				{
					// Cancelling the chooser ends the action with no module call and no message.
					if (chooseDigitalSignaturesForm.ShowDialog() != DialogResult.OK)
						return;
					idCertificate = chooseDigitalSignaturesForm.SelectedSignatureOID;	
					idStamp = chooseDigitalSignaturesForm.SelectedStampOID;
				}

				// The wait cursor covers only the module call. The module interface is requested
				// for each action and disposed as soon as the call returns.
				using (new SystemWaitCursor())
				{
					using (IDocumentManager vchasnoManager = (IDocumentManager)Session.ExternalModuleManager.GetExternalModuleInterface("Vchasno", typeof(IDocumentManager).FullName))
					{
						vchasnoManager.AddSignatures(ObjectHolder.Id, idCertificate, idStamp);
					}
				}
				
				MessageBox.Show(Parent, Resource.DocumentSuccessfullyApprovedText, Resource.ApproveDocument, MessageBoxButtons.OK, MessageBoxIcon.Information);
				// Re-reading after approval updates the message and enabled actions to the new
				// status.
				_UpdateInheritanceSettings();
			}
			catch (Exception err)
			{
				ExceptionForm.ShowException(err.Message, err.ToString(), Resource.ApproveDocument);
			}		
		}
		
		/// <summary>
		/// Rejects the document with a comment typed by the user, then re-reads the state.
		/// Cancelling the comment dialog does nothing, and errors are shown in an error form.
		/// </summary>
		private void _ActionReject_Perform()
		{
			try
			{
				if (ObjectSite != null)
					if (ObjectSite.SaveObject() == ActionStatus.Failed)
						return;
				
				string rejectText;
				using (RejectDocumentForm rejectDocumentForm = new RejectDocumentForm())
				{
					FontApplier.ApplyFont(rejectDocumentForm);
				
					if (rejectDocumentForm.ShowDialog(Parent) != DialogResult.OK)
						return;
					
					rejectText = rejectDocumentForm.RejectComment;
				}
				// Line breaks become spaces. Environment.NewLine is replaced first so a CR LF pair
				// gives one space, not two; for example "a", CR LF, "b", LF, "c" becomes "a b c".
				// A null comment is passed on unchanged.
				if (rejectText != null)
					rejectText = rejectText.Replace(Environment.NewLine, " ").Replace('\r', ' ').Replace('\n', ' ');

				using (new SystemWaitCursor())
				{
					using (IDocumentManager vchasnoManager = (IDocumentManager)Session.ExternalModuleManager.GetExternalModuleInterface("Vchasno", typeof(IDocumentManager).FullName))
					{
						vchasnoManager.Reject(ObjectHolder.Id, rejectText);
					}
				}

				MessageBox.Show(Parent, Resource.RejectDocumentDone, Resource.RejectDocument, MessageBoxButtons.OK, MessageBoxIcon.Information);
				_UpdateInheritanceSettings();
			}
			catch (Exception err)
			{
				ExceptionForm.ShowException(err.Message, err.ToString(), Resource.RejectDocument);
			}
		}
		
		/// <summary>
		/// Asks the module to update the document's status. The state is re-read only when the
		/// module reports a change; otherwise only a "not changed" message is shown.
		/// </summary>
		private void _ActionRefreshStatus_perform()
		{
			try
			{
				if (ObjectSite != null)
					if (ObjectSite.SaveObject() == ActionStatus.Failed)
						return;
				
				bool yetChanged = false;
				using (new SystemWaitCursor())
				{
					using (IDocumentManager vchasnoManager = (IDocumentManager)Session.ExternalModuleManager.GetExternalModuleInterface("Vchasno", typeof(IDocumentManager).FullName))
					{
						yetChanged = vchasnoManager.UpdateStatusDocuments(ObjectHolder.Id);
					}
				}
					
				if (yetChanged)
				{
					MessageBox.Show(Parent, Resource.RefreshStatusDocumentDone, Resource.RefreshStatusDocument, MessageBoxButtons.OK, MessageBoxIcon.Information);
					_UpdateInheritanceSettings();
				}
				else MessageBox.Show(Parent, Resource.DocumentStatusNotChangedText, Resource.RefreshStatusDocument, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception err)
			{
				ExceptionForm.ShowException(err.Message, err.ToString(), Resource.RefreshStatusDocument);
			}	
		}
		
		/// <summary>
		/// Follows the approve handler up to the chooser, but calls AddSignaturesFromDocument. It
		/// does not re-read the state afterwards, so the flags and message stay as they were.
		/// </summary>
		private void _ActionAddSignature_perform()
		{
			try
			{
				if (ObjectSite != null)
					if (ObjectSite.SaveObject() == ActionStatus.Failed)
						return;
					
				ObjectProperty[] oProps = ObjectHolder.Session.ObjectDataManager.GetProperties(ObjectHolder.Id, new TPropertyTag[] {BaseDocumentIncoming.Attributes.File.Tag});
				if (oProps == null || oProps.Length == 0 || oProps[0].PropertyTag.IsEquals(BaseDocumentIncoming.Attributes.File.Tag) == false)
					throw new JalmeZoException(Resource.NotDocumentVchasno);
				
				OID OIDItem = oProps[0].Value.GetoidVal();
				OID[] oAllDigitalSignatures = ObjectHolder.Session.ObjectDataManager.GetChildren(new OID[1] {OIDItem}, 
				                                                               new TPropertyTag[] { ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag}, new TableRestriction());
				
				if (oAllDigitalSignatures == null || oAllDigitalSignatures.Length == 0)
					throw new JalmeZoException(Resource.NoDigitalSignaturesFoundText);
				
				OID idCertificate = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
				OID idStamp = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
				
				using (ChooseDigitalSignaturesForm chooseDigitalSignaturesForm = new ChooseDigitalSignaturesForm(ObjectHolder.Session.Session, oAllDigitalSignatures, Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified, Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified))
				{
					if (chooseDigitalSignaturesForm.ShowDialog() != DialogResult.OK)
						return;
					idCertificate = chooseDigitalSignaturesForm.SelectedSignatureOID;	
					idStamp = chooseDigitalSignaturesForm.SelectedStampOID;
				}

				using (new SystemWaitCursor())
				{
					using (IDocumentManager vchasnoManager = (IDocumentManager)Session.ExternalModuleManager.GetExternalModuleInterface("Vchasno", typeof(IDocumentManager).FullName))
					{
						vchasnoManager.AddSignaturesFromDocument(ObjectHolder.Id, idCertificate, idStamp);
					}
				}
				
				MessageBox.Show(Parent, Resource.AddingSignatureToDocumentSuccessfulText, Resource.AddSignatureText, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception err)
			{
				ExceptionForm.ShowException(err.Message, err.ToString(), Resource.AddSignatureText);
			}		
		}

		public override void ActionPerform(string actionUniqueName)
		{
			// The base class handles the action first. A name matching none of the four constants
			// then has no further effect here.
			base.ActionPerform(actionUniqueName);
			
			if (actionUniqueName == ActionRejectName)
			{
				_ActionReject_Perform();
				return;
			}
			
			if (actionUniqueName == ActionApproveName)
			{
				_ActionAccept_Perform();
				return;
			}
			
			if (actionUniqueName == ActionRefreshName)
			{
				_ActionRefreshStatus_perform();
				return;
			}
			
			if (actionUniqueName == ActionAddSignature)
			{
				_ActionAddSignature_perform();
				return;
			}
		}

		protected override void Dispose(bool disposing)
		{
			// The components container is disposed only on an explicit dispose, before the base
			// class releases its own resources.
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			AutoScaleMode = AutoScaleMode.Font;
		}
	}
}
