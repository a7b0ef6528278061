/*
 * Builds the control settings for the fields of the multiside correspondent record form and caches
 * each one in a field on first read. Two settings come from
 * DocumentCardHelper.CreateFieldRowControl for the IsParallel and Correspondent schema attributes;
 * the other two come from SimpleControlSettingsBuilder.Create bound to
 * MultisideRecordPartialFormInfo's Order and IsParallelDisabled keys. The IsParallelDisabled
 * string is read twice: it can disable the visible IsParallel control and is copied into a hidden
 * control. Because results are cached, changes to the partial properties after a getter's first
 * read are not reflected in that getter.
 */
using System;
using System.Web.Mvc;
using JalmeZo.Web.DocumentCard.Helpers;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Helpers;
using JalmeZo.Web.Models;
using JalmeZo.Web.SimpleControls.Helpers;
using JalmeZo.Web.SimpleControls.Model;

namespace JalmeZo.Web.Vchasno.Models
{
    public class MultisideRecordControlHelper
    {
        private readonly PartialFormModel _PartialFormModel;
        private readonly DocumentCardHelper _DocumentCardHelper;
        public MultisideRecordControlHelper(PartialFormModel partialFormModel)
        {
            _PartialFormModel = partialFormModel;
            // One DocumentCardHelper is built per helper from the model's session and the same
            // model, and it serves both field-row settings.
            _DocumentCardHelper = new DocumentCardHelper(_PartialFormModel.JalmeZoSession, _PartialFormModel);
        }
        public bool IsNew { get { return _PartialFormModel.IsNew; } }

        /// <summary>
        /// Each cache field stays null until its getter first runs; after that the same instance is
        /// returned, including any flags set on it later.
        /// </summary>
        private SimpleControlSettings _IsParallelSettings;
        public SimpleControlSettings IsParallelSettings
        {
            get
            {
                if (_IsParallelSettings != null)
                    return _IsParallelSettings;

                _IsParallelSettings = _DocumentCardHelper.CreateFieldRowControl(Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Multiside.CorrespondentRecord.Attributes.IsParallel.Tag);
                var isParallelDisabledString = _PartialFormModel.GetPartialPropertyStringValue(MultisideRecordPartialFormInfo.FormUniqueName, MultisideRecordPartialFormInfo.IsParallelDisabledProperyName);
                // Disables the control only for the exact string "true": CompareTo is
                // case-sensitive, so "True", "1", null or empty leave it enabled.
                if (!String.IsNullOrEmpty(isParallelDisabledString) && isParallelDisabledString.CompareTo("true") == 0)
                    _IsParallelSettings.IsDisabled = true;
                return _IsParallelSettings;
            }
        }

        private SimpleControlSettings _IsParallelHiddenSettings;
        public SimpleControlSettings IsParallelHiddenSettings
        {
            get
            {
                if (_IsParallelHiddenSettings != null)
                    return _IsParallelHiddenSettings;

                // The stored IsParallelDisabled string is then written into Property and the
                // control is hidden, so it holds the value without being shown.
                _IsParallelHiddenSettings = SimpleControlSettingsBuilder.Create(_PartialFormModel, MultisideRecordPartialFormInfo.FormUniqueName, MultisideRecordPartialFormInfo.IsParallelDisabledProperyName, 30);
                var isParallelDisabledString = _PartialFormModel.GetPartialPropertyStringValue(MultisideRecordPartialFormInfo.FormUniqueName, MultisideRecordPartialFormInfo.IsParallelDisabledProperyName);
                // Assigned even when the lookup returns null, so the hidden control can carry
                // null.
                _IsParallelHiddenSettings.Property = isParallelDisabledString;
                _IsParallelHiddenSettings.Hidden = true;
                return _IsParallelHiddenSettings;
            }
        }

        private SimpleControlSettings _CorrespondentFieldSettings;
        public SimpleControlSettings CorrespondentFieldSettings
        {
            get
            {
                if (_CorrespondentFieldSettings != null)
                    return _CorrespondentFieldSettings;
                // Used as created, with no further adjustments, unlike the IsParallel settings.
                _CorrespondentFieldSettings = _DocumentCardHelper.CreateFieldRowControl(Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Multiside.CorrespondentRecord.Attributes.Correspondent.Tag);

                return _CorrespondentFieldSettings;
            }
        }

        private SimpleControlSettings _OrderSettings;
        public SimpleControlSettings OrderSettings
        {
            get
            {
                if (_OrderSettings != null)
                    return _OrderSettings;

                // Bound to the Order key of MultisideRecordPartialFormInfo; its Property is set to
                // the stored string, which may be null.
                _OrderSettings = SimpleControlSettingsBuilder.Create(_PartialFormModel, MultisideRecordPartialFormInfo.FormUniqueName, MultisideRecordPartialFormInfo.OrderProperyName, 30);
                var orderString = _PartialFormModel.GetPartialPropertyStringValue(MultisideRecordPartialFormInfo.FormUniqueName, MultisideRecordPartialFormInfo.OrderProperyName);
                _OrderSettings.Property = orderString;
                // Always disabled, so the order is shown read-only whatever value is stored.
                _OrderSettings.IsDisabled = true;
                return _OrderSettings;

            }
        }
    }
}
