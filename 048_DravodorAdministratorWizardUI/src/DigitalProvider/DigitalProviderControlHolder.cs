/*
 * Settings page for digital signature providers. Each time it is shown it builds a fresh license
 * check from the administrative session and, only when the signature users license is enabled,
 * replaces the status strip items with one line of license counts. It then hands display to an
 * ObjectModelSettingsControlHolder over the providers dictionary schema, created on the first show
 * and reused after that. SaveChanges goes to that inner holder once it exists, and Dispose
 * releases it before the base.
 */
namespace Dravodor.AdministratorWizard.UI.DigitalProvider
{
    using System.Drawing;
    using System.Windows.Forms;

    using Dravodor.AdministratorWizard.UI.SettingsControls;
    using Dravodor.AdministratorWizard;
    using Dravodor.TemplateLibrary;
    using Dravodor.JalmeZo.DigitalSignature.Sign;

    public class DigitalProviderControlHolder : BaseSettingsControlHolder
    {
        private ObjectModelSettingsControlHolder _DigitalProviderObjectModelSettingsControlHolder;

        public DigitalProviderControlHolder(IMainForm mainForm) : base(mainForm)
        {
        }

        public override string UniqueName
        {
            get
            {
                return typeof(DigitalProviderControlHolder).FullName;
            }
        }

        public override string DisplayName
        {
            get
            {
                return Dravodor.AdministratorWizard.Resource.DigitalSignatureProviders;
            }
        }

        public override string Description
        {
            get
            {
                return Dravodor.AdministratorWizard.Resource.DigitalSignatureProviders;
            }
        }

        public override Image Image
        {
            get
            {
                return Dravodor.AdministratorWizard.Resource.digit;
            }
        }

        public override Control ShowControl()
        {
            SignatureLicense license = new SignatureLicense(_MainForm.DravodorAdministrativeSession.JalmeZoSession);
            if (license.SignatureUsersLicenseEnabled)
            {
                int allCount = license.SignatureUsersCount;
                int regCount = license.DigitalSignatureLicensedUsersCount;
                // Clearing first leaves the license line as the only status strip item, dropping
                // whatever an earlier page put there.
                if (_MainForm.StatusStrip.Items.Count > 0)
                {
                    _MainForm.StatusStrip.Items.Clear();
                }
                // The format gets three values, registered count, total count and their
                // difference: regCount 3 and allCount 10 give 3, 10, 7.
                _MainForm.StatusStrip.Items.Add(string.Format(Resource.MaxEDSUsers, regCount, allCount, allCount - regCount));
            }
            // The null check gives one inner holder for the life of this page, so every later show
            // reuses it.
            if (_DigitalProviderObjectModelSettingsControlHolder == null)
            {
                _DigitalProviderObjectModelSettingsControlHolder = new ObjectModelSettingsControlHolder(_MainForm,
                                                                                                        Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.Objects
                                                                                                              .
                                                                                                              ProvidersDictionary);
            }
            _DigitalProviderObjectModelSettingsControlHolder.ShowControl();
            _MainForm.ShowHelpUrl("0000000465A6D5FAA6AF49B2A0FD97D02B30E0B0");
            // The inner holder has already shown its own control, so callers of this method must
            // accept a null result.
            return null;
        }

        public override bool SaveChanges()
        {
             // Before the first ShowControl there is no inner holder, so the base SaveChanges
             // result is returned.
             if (_DigitalProviderObjectModelSettingsControlHolder != null)
             {
                  return _DigitalProviderObjectModelSettingsControlHolder.SaveChanges();
             }
             return base.SaveChanges();
        }

        public override void Dispose()
        {
            // The inner holder is disposed before the base so it is released while this page's
            // state still exists.
            Disposable.TryDisposeAndClear(ref _DigitalProviderObjectModelSettingsControlHolder);
            base.Dispose();
        }

        public override string Url
        {
            get
            {
                // This is the same help identifier ShowControl passes to ShowHelpUrl, so the two
                // must change together.
                return "0000000465A6D5FAA6AF49B2A0FD97D02B30E0B0";
            }
        }
    }
}
