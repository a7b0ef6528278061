/*
 * Builds read-only field settings for the script route point view from values held in the partial
 * form model under ScriptRoutePointPartialFormInfo's property names. Each of the three public
 * settings is created on first access, disabled, filled from the matching private getter and then
 * cached. The script and result rows come from DocumentCardHelper, bound to the RoutePoint Script
 * and Content attributes; the execution state comes from SimpleControlSettingsBuilder. Values are
 * read from the partial properties, so these must be set before the first access, as the script
 * controller's BeforeLoad does.
 */
using System;

using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.Models;

using JalmeZo.Web.DocumentCard.Helpers;
using JalmeZo.Web.SimpleControls.Model;
using JalmeZo.Web.SimpleControls.Helpers;
using JalmeZo.Web.Extenders;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using JalmeZo.Web.DocumentCard;

using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;

namespace JalmeZo.Web.Routes.Models.Script
{
    public class ScriptHelper : IDisposable
    {
        #region поля и свойства

        private readonly IJalmeZoSession _JalmeZoSession;

        private readonly PartialFormModel _PartialFormModel;

        private readonly DocumentCardHelper _DocumentCardHelper;

        private SimpleControlSettings _StateExecutionScriptFieldSettings;

        private SimpleControlSettings _ScriptReference;

        private SimpleControlSettings _ResultTxt;

        private string StateExecutionScript
        {
            get
            {
                return _PartialFormModel.GetPartialPropertyStringValue(ScriptRoutePointPartialFormInfo.FormUniqueName,
                    ScriptRoutePointPartialFormInfo.StateExecutionScriptProperyName);
            }
        }

        /// <summary>
        /// A missing OID in the partial properties becomes Unspecified, so the control always gets
        /// a value rather than a null.
        /// </summary>
        private DS.OID ScriptOID
        {
            get
            {

                var res = _PartialFormModel.GetPartialPropertyOIDValue(ScriptRoutePointPartialFormInfo.FormUniqueName,
                    ScriptRoutePointPartialFormInfo.SciptProperyName);
                if (!res.HasValue)
                {
                    return Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
                }
                return res.Value;
            }
        }

        private string Result
        {
            get
            {
                return _PartialFormModel.GetPartialPropertyStringValue(ScriptRoutePointPartialFormInfo.FormUniqueName,
                    ScriptRoutePointPartialFormInfo.ResultProperyName);
            }
        }

        public SimpleControlSettings StateExecutionScriptFieldSettings
        {
            get
            {
                // Cached: the form value is read only once per instance, so a later change to the
                // partial property is not reflected.
                if (_StateExecutionScriptFieldSettings != null)
                    return _StateExecutionScriptFieldSettings;

                _StateExecutionScriptFieldSettings =
                    SimpleControlSettingsBuilder.Create(_PartialFormModel,
                        ScriptRoutePointPartialFormInfo.FormUniqueName,
                        ScriptRoutePointPartialFormInfo.StateExecutionScriptProperyName, 30);

                _StateExecutionScriptFieldSettings.IsDisabled = true;
                _StateExecutionScriptFieldSettings.Property = StateExecutionScript;

                return _StateExecutionScriptFieldSettings;
            }
        }

        public SimpleControlSettings ScriptReference
        {
            get
            {
                if (_ScriptReference == null)
                {
                    // The row is tied to the RoutePoint Script attribute tag, then disabled and
                    // set to show the stored script OID.
                    _ScriptReference = _DocumentCardHelper.CreateFieldRowControl(
                        ScriptRoutePointPartialFormInfo.FormUniqueName,
                        ScriptRoutePointPartialFormInfo.SciptProperyName, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Script.Tag);
                    _ScriptReference.IsDisabled = true;
                    _ScriptReference.Property = ScriptOID;
                }

                return _ScriptReference;
            }
        }

        public SimpleControlSettings ResultTxt
        {
            get
            {
                if (_ResultTxt == null)
                {
                    // Same pattern as ScriptReference, but bound to the Content attribute and
                    // showing the stored result text.
                    _ResultTxt = _DocumentCardHelper.CreateFieldRowControl(ScriptRoutePointPartialFormInfo.FormUniqueName,
                        ScriptRoutePointPartialFormInfo.ResultProperyName, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Content.Tag);
                    _ResultTxt.IsDisabled = true;
                    _ResultTxt.Property = Result;
                }

                return _ResultTxt;
            }
        }

        #endregion

        #region конструкторы

        /// <summary>
        /// The DocumentCardHelper is built from the same session and form model as this helper.
        /// </summary>
        public ScriptHelper(IJalmeZoSession jalmeZoSession, PartialFormModel partialFormModel)
        {
            _JalmeZoSession = jalmeZoSession;
            _PartialFormModel = partialFormModel;
            _DocumentCardHelper = new DocumentCardHelper(jalmeZoSession, partialFormModel);
        }

        #endregion

        #region IDisposable implementation

        public void Dispose()
        {
        }

        #endregion
    }
}
