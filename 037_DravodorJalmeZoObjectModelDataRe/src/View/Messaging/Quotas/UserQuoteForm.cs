using System;
using System.ComponentModel;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Quotas;
using Dravodor.JalmeZo.ObjectModel.Data;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using ObjectPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.Quotas
{
    /// <summary>
    /// In-place form of a user: the user's own mailbox size limit. It is kept in the user's quota
    /// object in the quota storage, which the form creates on the first save.
    /// </summary>
    [Browsable(false), ToolboxItem(false)]
    public class UserQuoteForm : BasePropertiesControl
    {
        public static string UniqueName = typeof(UserQuoteForm).FullName;

        private readonly QuotaSizeEditor _SizeEditor = new QuotaSizeEditor();

        /// <summary>
        /// The user's quota object; empty while the user has none.
        /// </summary>
        private DS.OID _QuotaOID;
        private long _InitialLimit;

        public UserQuoteForm()
        {
            Controls.Add(_SizeEditor);
        }

        protected override string FormUniqueName
        {
            get { return UniqueName; }
        }

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            _QuotaOID = default(DS.OID);
            _InitialLimit = 0;
            // A user not saved yet can have no quota object.
            _SizeEditor.Enabled = !IsNew;
            if (!IsNew)
            {
                DS.TableRestriction restriction = new TableRestrictionHelper(DS.resAND.ConstVal, new IRestrictionHelper[]
                    {
                        new PropertyRestrictionHelper(UserQuota.Attributes.User.Tag, ObjectHolder.Id, DS.relopEQ.ConstVal)
                    }).GetTableRestriction();
                DS.OID[] quotas = Session.ObjectDataManager.GetChildren(QuotaStorage.Objects.QuotaStorageOID,
                    QuotaStorage.Attributes.Quotas.Tag, restriction);
                if (quotas != null && quotas.Length > 0)
                {
                    _QuotaOID = quotas[0];
                    DS.ObjectProperty[] properties = Session.ObjectDataManager.GetProperties(_QuotaOID,
                        new DS.TPropertyTag[] { BaseQuota.Attributes.DataStorageSizeLimit.Tag });
                    if (properties != null && properties.Length == 1
                        && Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(properties[0].PropertyTag, BaseQuota.Attributes.DataStorageSizeLimit.Tag))
                    {
                        _InitialLimit = properties[0].Value.GetliVal();
                    }
                }
            }

            _SizeEditor.ValueChanged -= _SizeEditor_ValueChanged;
            _SizeEditor.Bytes = _InitialLimit;
            _SizeEditor.ValueChanged += _SizeEditor_ValueChanged;
        }

        private void _SizeEditor_ValueChanged(object sender, EventArgs e)
        {
            RaiseDirtyChanged(EventArgs.Empty);
        }

        public override bool Dirty
        {
            get
            {
                return base.Dirty || (Activated && _InitialLimit != _SizeEditor.Bytes);
            }
        }

        protected override void SaveRoutine()
        {
            base.SaveRoutine();
            if (!Activated || _InitialLimit == _SizeEditor.Bytes)
            {
                return;
            }

            DS.ObjectProperty limit = ObjectPropertyBuilder.Create(_SizeEditor.Bytes, BaseQuota.Attributes.DataStorageSizeLimit.Tag);
            if (!DS.OIDExtensions.IsEmptyOrUnspecified(_QuotaOID))
            {
                Session.ObjectDataManager.SetProperties(_QuotaOID, limit);
            }
            else
            {
                _QuotaOID = Session.ObjectDataManager.CreateObject(QuotaStorage.Objects.QuotaStorageOID,
                    QuotaStorage.Attributes.Quotas.Tag,
                    ObjectPropertyBuilder.Create(UserQuota.Category.OID, ObjectPropertyTags.ObjectCategoryOID),
                    ObjectPropertyBuilder.Create(ObjectHolder.Id, UserQuota.Attributes.User.Tag),
                    limit);
            }
        }

        public override void SaveCompleted()
        {
            base.SaveCompleted();
            if (Activated)
            {
                _InitialLimit = _SizeEditor.Bytes;
            }
        }

        public override void Shutdown()
        {
            _SizeEditor.ValueChanged -= _SizeEditor_ValueChanged;
            base.Shutdown();
        }
    }
}
