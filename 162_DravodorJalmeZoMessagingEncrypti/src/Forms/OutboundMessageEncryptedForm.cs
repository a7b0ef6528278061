/*
 * Extends the outbound message form with signing and encryption. The user picks one crypto
 * provider and toggles sign and encrypt actions. On send, the object is marked for the chosen
 * provider, and encryption is prepared on the hosting object site with the sender and the expanded
 * recipients. Activation selects a provider, either the only one or the remembered default, and
 * presets the two toggles from the user's mail settings. A save flag blocks saving while either
 * toggle is on unless the SaveEncrypted setting allows it; sending lifts the block temporarily and
 * restores it afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.Messaging.Plugin;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using FUIS = Dravodor.FUIS;
using ObjectModelLayout = Dravodor.JalmeZo.ObjectModel;
using ObjectModelDataRep = Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.Forms
{
    [Browsable(false)]
    [ToolboxItem(false)]    
    public partial class OutboundMessageEncryptedForm : OutboundMessageForm
    {
        #region Constructors

        public OutboundMessageEncryptedForm()
        {
            InitializeComponent();
        }
        #endregion
        /// <summary>
        /// The action of the currently checked provider, which is named after that provider; null
        /// when none is chosen, in which case sending asks whether to go on without signing.
        /// </summary>
        private Dravodor.FUIS.Action _SelectedProvider = null;

        #region OutboundMessageForm Methods Overrided

        /// <summary>
        /// _CanSaveInternal is false while sign or encrypt is on; _OldCanSaveInternal keeps the
        /// value so SendingMessagePerform can lift the block during a send and restore it in
        /// finally.
        /// </summary>
        bool _OldCanSaveInternal = true;
        bool _CanSaveInternal = true;

        /// <summary>
        /// True when both are null, or when every address in the array has the sender's type; an
        /// empty array also gives true. For example, two To addresses of type X against a sender of
        /// type Y return false at the first address.
        /// </summary>
        bool _CompareAddresessTypes(AddressDescription[] to, AddressDescription2 from)
        {
            if (to == null && from == null) return true;
            if (to == null || from == null) return false;
            
            foreach (AddressDescription item in to)
            {
                if(!_CompareAddresessTypes(item,from))
                return false;
            }

            return true;
        }
        bool _CompareAddresessTypes(AddressDescription  to, AddressDescription2 from)
        {
            if (to == null && from == null) return true;
            if (to == null || from == null) return false;

            return to.Type == from.Type;
        }
        
        /// <summary>
        /// With sign or encrypt on and a provider chosen, resolves recipients, expands distribution
        /// lists, checks address types and marks the object for that provider. With no provider,
        /// the user confirms sending without a provider. With both toggles off, stored crypto
        /// options are removed. The object site is then told whether to encrypt before the base
        /// send runs.
        /// </summary>
        protected override void SendingMessagePerform()
        {
            try
            {
                _OldCanSaveInternal = _CanSaveInternal;
                // Saving must be allowed while the base send runs; finally puts the previous value
                // back.
                _CanSaveInternal = true;
                AddressDescription2 from = null;
                // The sender is the first entry of the From control; with an empty control it
                // stays null.
                if (MailContainer.RecipientListControlFrom.RichTextBox.Items.Count > 0)
                    from = MailContainer.RecipientListControlFrom.RichTextBox.Items[0].Tag as AddressDescription2;

                var to = new List<AddressDescription2>(); 

                FUIS.Action action = FindFUISActionByName(ActionEncryptMessageName);
                FUIS.Action actionSign = FindFUISActionByName(ActionDigitalSignMessageName);

                if ((action != null && action.Checked) || (actionSign != null && actionSign.Checked))
                {
                    if (_SelectedProvider != null)
                    {
                        foreach (IEncryptionSignatureCryptoProvider cryptoProvider in SecurityPlugins.CryptoProviders)
                        {
                            // The selected action carries the provider name, so providers are
                            // matched to it by name, ignoring case.
                            if (String.Compare(cryptoProvider.Name,
                                _SelectedProvider.Name,
                                StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                try
                                {
                                    // An unresolved recipient aborts the send through
                                    // FailedToSendMessage, which removes any crypto tags already
                                    // set.
                                    if (!MailContainer.ResolveRecipients(false))
                                        throw new ResolveFailedException("Resolve failed");

                                    // Expansion and the type check come before marking, so a
                                    // recipient list of mixed address types throws
                                    // InvalidOperationException before the provider marks
                                    // anything.
                                    _ExpandAndReplaceDistributionList(from, to);

                                    if (action.Checked)
                                    {
                                        cryptoProvider.MarkToEncrypt(ObjectHolder);
                                    }
                                    if (actionSign.Checked)
                                    {
                                        cryptoProvider.MarkToSign(ObjectHolder);
                                    }
                                }
                                catch (ResolveFailedException)
                                {
                                    FailedToSendMessage();
                                    return;
                                }
                                catch (NotSupportedException nsEx)
                                {
                                    // These provider error paths show the exception with the
                                    // provider name in the caption and return without calling
                                    // FailedToSendMessage.
                                    FUIS.ErrorUI.ExceptionForm.ShowException(nsEx, String.Format("JalmeZo Cryptography {0}", _SelectedProvider.Name));
                                    return;
                                }
                                catch (InvalidOperationException ioEx)
                                {
                                    FUIS.ErrorUI.ExceptionForm.ShowException(ioEx, String.Format("JalmeZo Cryptography {0}", _SelectedProvider.Name));
                                    return;
                                }
                                catch (Exception genEx)
                                {
                                    FUIS.ErrorUI.ExceptionForm.ShowException(genEx, "JalmeZo");
                                    return;
                                }
                                // Stops at the first provider whose name matches.
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Cancel stops the send; OK continues to the base send with no provider
                        // marking.
                        if (MessageBox.Show(Resource.NotSignedMessageQuestion,
                            "JalmeZo",
                            MessageBoxButtons.OKCancel,MessageBoxIcon.Exclamation)==DialogResult.Cancel)
                        return ;
                    }
                }
                else
                {
                    // With both toggles off, crypto options left by an earlier attempt are removed
                    // so they do not travel with this message.
                    if (ObjectHolder[CryptedMessage.PluginOptionsTag].Exists)
                    {
                        ObjectHolder[CryptedMessage.PluginOptionsTag].DeleteValue();
                    }

                    if (ObjectHolder[AdditionalPropertyTags.EncryptionPropery.Tag].Exists)
                    {
                        ObjectHolder[AdditionalPropertyTags.EncryptionPropery.Tag].DeleteValue();
                    }
                }

                // The extended site is either the form's own site or, when the form sits in an
                // in-place container, the container's site.
                WindowFormObjectSiteExtended windowFormObjectSiteExtended = ObjectSite as WindowFormObjectSiteExtended;
                if(windowFormObjectSiteExtended==null)
                {
                   var ifcc= ObjectSite as IInplaceFormCollectionContainer;
                   if (ifcc != null)
                   {
                       windowFormObjectSiteExtended = ifcc.ObjectSite as WindowFormObjectSiteExtended;
                   }
                }
                if (windowFormObjectSiteExtended != null)
                {
                    // Encryption is requested exactly when the plugin options tag is present after
                    // the steps above.
                    windowFormObjectSiteExtended.NeedToEncryptMessage = ObjectHolder[CryptedMessage.PluginOptionsTag].Exists; 

                	ObjectModelDataRep.IObjectSiteEncryption objectSiteEncryption = windowFormObjectSiteExtended;
                	if (objectSiteEncryption != null)
                	{
                	    try
                	    {
                            if (objectSiteEncryption.NeedToEncryptMessage)
                            {
                                // A false result abandons the send without a message; the
                                // recipient list holds the addresses expanded above and is empty
                                // if no expansion ran.
                                if (!objectSiteEncryption.InitializeEncryption(from.Address, from, to.ToArray()))
                                    return;
                            }
                	    }
                	    catch
                	    {
                	        // Clears the request before rethrowing, so the site is not left
                	        // expecting encryption; the outer catch then reports the error and
                	        // removes the crypto tags.
                	        windowFormObjectSiteExtended.NeedToEncryptMessage = false;
                	        throw;
                	    }
                	}                	
                }

                base.SendingMessagePerform();
            }
            catch (Exception ex)
            {
                // Any exception, including the rethrown one, is shown and followed by
                // FailedToSendMessage.
                FUIS.ErrorUI.ExceptionForm.ShowException(ex, "JalmeZo");
                FailedToSendMessage();
            }
            finally
            {
                // Runs on every exit, including the early returns, so the save block and
                // _AlreadyExpandedAndReplaced are reset for the next send.
                _CanSaveInternal = _OldCanSaveInternal;
                _AlreadyExpandedAndReplaced = false;
            }
        }

        /// <summary>
        /// Expands groups into To, Cc and Bcc, rejects the message if any expanded address type
        /// differs from the sender's, writes the expanded lists back to the form, and appends all
        /// three to toList in To, Cc, Bcc order.
        /// </summary>
        private void _ExpandAndReplaceDistributionList(AddressDescription2 fromAddress,List<AddressDescription2> toList)
        {
            AddressDescription2[] rstTo, rstCc, rstBcc;

            ExpandDistributionGroupsAndUnionRecpipent(out rstTo, out rstCc, out rstBcc);

            if (!_CompareAddresessTypes(rstTo, fromAddress) ||
                !_CompareAddresessTypes(rstCc, fromAddress) || 
                !_CompareAddresessTypes(rstBcc, fromAddress))
            {
                throw new InvalidOperationException(Resource.DifferentAddressTypesException);
            }

            ReplaceRecipients(rstTo, rstCc, rstBcc);

            toList.AddRange(rstTo);
            toList.AddRange(rstCc);
            toList.AddRange(rstBcc);
            
        }

        /// <summary>
        /// Only removes the crypto option and encryption property tags; the base implementation is
        /// not called.
        /// </summary>
        protected override void FailedToSendMessage()
        {
            if (ObjectHolder[CryptedMessage.PluginOptionsTag].Exists)
            {
                ObjectHolder[CryptedMessage.PluginOptionsTag].DeleteValue();
            }

            if (ObjectHolder[AdditionalPropertyTags.EncryptionPropery.Tag].Exists)
            {
                ObjectHolder[AdditionalPropertyTags.EncryptionPropery.Tag].DeleteValue();
            }
        }
        
        public override bool CanSave
        {
            get
            {                
                // Saving is refused with a message only while the block is on and the
                // SaveEncrypted setting is off; otherwise the base form decides.
                if(!_CanSaveInternal && !Settings.Default.SaveEncrypted)
                {
                    MessageBox.Show(Resource.UnableToSaveCryptedMessages, "JalmeZo", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }                             
                return base.CanSave;
            }
        }

        /// <summary>
        /// Returns at once for read-only forms or objects outside the outbound message category;
        /// otherwise it only clears the selected provider.
        /// </summary>
        private void _InstallSecurityPlugins()
        {
            if (ReadOnly) return;
            if(!ObjectHolder.Session.CategoriesManager.IsOrInheritedFrom(ObjectHolder.CategoryId, OutboundMessage.CategoryOID)) return;
            _RemoveSecurityButtons();
        }

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();  

            if (ReadOnly) return;
            if (!ObjectHolder.Session.CategoriesManager.IsOrInheritedFrom(ObjectHolder.CategoryId, OutboundMessage.CategoryOID)) return;
            // count stays 0 when CryptoProviders is null, and a count of 0 later unchecks and
            // hides the sign and encrypt actions.
            int count = 0;
            if(SecurityPlugins.CryptoProviders!=null)
                count = SecurityPlugins.CryptoProviders.Count;

            // One provider, or several providers with no remembered default, selects the first
            // provider. Several providers with a default select the one whose name matches it
            // ignoring case, but only if an action with that name exists.
            if (count == 1 || (count >0 && string.IsNullOrEmpty(Settings.Default.DefaultCryptoProviderName )))
            {
                _ActionSelectedPluginMessage_Click(SecurityPlugins.CryptoProviders[0].Name);
            }
            else
            {
                string defaultName = Settings.Default.DefaultCryptoProviderName;

                foreach (IEncryptionSignatureCryptoProvider cryptoProvider in SecurityPlugins.CryptoProviders)
                {
                    if (String.Compare(cryptoProvider.Name, 
                                    defaultName, 
                                     StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        if (FindFUISActionByName(cryptoProvider.Name) == null) break;
                        _ActionSelectedPluginMessage_Click(cryptoProvider.Name);
                        break;
                    }
                }
            }

            FUIS.Action action = FindFUISActionByName(ActionDigitalSignMessageName);
            if (action != null)
            {
                // Both toggles start from the user's defaults but are forced off and hidden when
                // there is no provider.
                action.Checked = _MailUserSettingsHelper.MailSettings.DefaultSign && count > 0;
                action.Visible = count > 0;
            }
            
            action = FindFUISActionByName(ActionEncryptMessageName);
            if (action != null)
            {
                action.Checked = _MailUserSettingsHelper.MailSettings.DefaultEncrypt && count > 0;
                action.Visible = count > 0;
            }

            // A message that starts signed or encrypted cannot be saved until those toggles are
            // cleared.
            if(count > 0 && (_MailUserSettingsHelper.MailSettings.DefaultEncrypt || _MailUserSettingsHelper.MailSettings.DefaultSign))
            {
                _CanSaveInternal = false;
            }
            
        }

        #region Find and Dispath Actions

        IAction FindActionByName(string name)
        {
            if (_ActionManager == null)
                return null;
            return _ActionManager.FindAction(name);
        }

        FUIS.Action FindFUISActionByName(string name)
        {
            if (_ActionManager == null)
                return null;
            return _ActionManager.FindFUISAction(name);
        }

        static public string ActionEncryptMessageName = "_ActionEncryptMessage";
        static public string ActionDigitalSignMessageName = "_ActionSignMessage";

        /// <summary>
        /// Saving is allowed only when none of the toggle actions that are found is checked; if
        /// neither action is found, the flag keeps its value.
        /// </summary>
        void _SetCanSaveInternalFlag()
        {
            FUIS.Action action = FindFUISActionByName(ActionEncryptMessageName);
            FUIS.Action actionSign = FindFUISActionByName(OutboundMessageForm.ActionSignMessageName);

            if (actionSign != null && action != null)
            {
                _CanSaveInternal = !actionSign.Checked && !action.Checked;
            }
            else if (actionSign != null)
            {
                _CanSaveInternal = !actionSign.Checked;
            }
            else if (action != null)
            {
                _CanSaveInternal = !action.Checked;
            }
        }

        void _ActionSignMessage_Click()
        {
            FUIS.Action action = FindFUISActionByName(ActionDigitalSignMessageName);
            if (action != null)
            {
                action.Checked = !action.Checked;
            }
            _SetCanSaveInternalFlag();
        }

        void _ActionEncryptMessage_Click()
        {
            FUIS.Action action = FindFUISActionByName(ActionEncryptMessageName);
            if (action != null)
            {
                action.Checked = !action.Checked;
            }
            _SetCanSaveInternalFlag();
        }

        /// <summary>
        /// Does nothing for a missing or already checked action. Otherwise it checks the action,
        /// stores it as the default when Activated is true, unchecks every other provider's action
        /// and makes it _SelectedProvider. Calling it can switch providers but never unchecks the
        /// chosen one.
        /// </summary>
        void _ActionSelectedPluginMessage_Click(string actionName)
        {
            FUIS.Action action = FindFUISActionByName(actionName);
            if (action == null) return;
            if(action.Checked) return;
            action.Checked = !action.Checked;

            if (action.Checked)
            {
                // A selection made while Activated is false leaves the stored default unchanged.
                if (Activated)
                {
                    Settings.Default.DefaultCryptoProviderName = action.Name;
                    Settings.Default.Save();
                }

                // unselect others
                foreach (IEncryptionSignatureCryptoProvider cryptoProvider in SecurityPlugins.CryptoProviders)
                {
                    FUIS.Action otherAction = FindFUISActionByName(cryptoProvider.Name);
                    if (otherAction != null)
                    {
                        // This name comparison is ordinal and case-sensitive.
                        if (String.Compare(cryptoProvider.Name, action.Name) != 0 &&
                            otherAction.Checked)
                        {
                            otherAction.Checked = false;
                        }
                    }
                }

                _SelectedProvider = action;
            }
            else
            {
                _SelectedProvider = null;
            }
        }

        protected override void InitializeActionsButtons()
        {
            base.InitializeActionsButtons();
            // Provider state is reset after the base buttons are built, and again before they are
            // torn down.
            _InstallSecurityPlugins();
        }

        protected override void UninitializeActionsButtons()
        {
            _RemoveSecurityButtons();
            base.UninitializeActionsButtons();
        }

        #endregion        

        protected override void InstallCommands()
        {
            base.InstallCommands();
        }

        private void _RemoveSecurityButtons()
        {
            _SelectedProvider = null;
        }

        public override void Shutdown()
        {
            _RemoveSecurityButtons();
            base.Shutdown();
        }

        #endregion

        #region OutboundMessageForm Members

        public static string UniqueName 
        {
            get{ return typeof(OutboundMessageEncryptedForm).FullName; }
        }

        const string CryptoActions = "CryptoActions";
	protected override string FormUniqueName
	{
		// Reports the full type name of this class as the form's unique name.
		get { return UniqueName; }
	}


        #endregion

        #region ICommands Members
        
        public override void ActionPerform(string actionUniqueName)
        {
            // The base handler runs first. The name is then routed to the encrypt toggle, to the
            // sign toggle, or, when it exactly equals a provider's name, to provider selection.
            base.ActionPerform(actionUniqueName);

            if (actionUniqueName == ActionEncryptMessageName)
            {
                _ActionEncryptMessage_Click();
            }
            else if (actionUniqueName == ActionDigitalSignMessageName)
            {
                _ActionSignMessage_Click();
            }
            else
            {
                List<IEncryptionSignatureCryptoProvider> providers = SecurityPlugins.CryptoProviders;
                if(providers.Count>0)
                foreach (IEncryptionSignatureCryptoProvider item in providers)
                {
                    if(item.Name==actionUniqueName)
                    {
                        _ActionSelectedPluginMessage_Click(actionUniqueName);
                        return;
                    }
                }
            }
        }
        #endregion
    }
}
