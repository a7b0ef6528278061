/*
 * Loads an object's attributes from a JalmeZo session into a dictionary for the form view and
 * writes posted values back, with per-form controllers hooked around each step. Load and Save each
 * open the object into ObjectHolder, build the visible form list and its controllers, call the
 * controllers' Before hook, move values between the holder and Properties, call the After hook,
 * and dispose the holder in a finally block. Values are converted by tag type, through
 * GetJSONValue on the way out and SetProperty on the way in. Attributes whose tags
 * FormManager.GetIgnoredTags reports for the forms are skipped in both directions. Saving first
 * checks required fields and then chooses between a cascading first save to the server and a plain
 * SaveChanges, keeping IsNew and SaveToMemory in step with the holder's AllowSavingToServer flag.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Web.Mvc;
using System.Web.Script.Serialization;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.UserSettings;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Helpers;
using JalmeZo.Web.Modules;
using JalmeZo.Web.Modules.Containers;
using JalmeZo.Web.Modules.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using System.Globalization;
using DS;
using System.Text;

namespace JalmeZo.Web.Models
{
    public class PartialFormModel : ObjectModel
    {

        #region Properties
        /// <summary>
        /// Keys passed to the session's GetLicenseValue: _GetLicenseInfo reads the expiry date and
        /// the owner text with them.
        /// </summary>
        private const string _LICENSE_EXPIRE_KEY = "ExpireDate";
        private const string _LICENSE_OWNER_KEY = "LicenseOwner";

        /// <summary>
        /// Codes compared with a tag's Type to choose how GetJSONValue, SetProperty and the
        /// required-field check convert and test a value. GetJSONValue returns the raw Value for
        /// any type not handled explicitly, and SetProperty leaves such a type untouched.
        /// </summary>
        private const int _TAG_TYPE_SHORT = 2;
        private const int _TAG_TYPE_INT = 3;
        private const int _TAG_TYPE_FLOAT = 5;
        private const int _TAG_TYPE_DOUBLE = 6;
        private const int _TAG_TYPE_BOOL = 11;
        private const int _TAG_TYPE_LONG = 20;
        private const int _TAG_TYPE_STRING = 30;
        private const int _TAG_TYPE_DATETIME = 64;
        private const int _TAG_TYPE_HIST_DATA = 258;
        private const int _TAG_TYPE_OID_LINK = 3840;
        private const int _TAG_TYPE_OID_LINK_LIST = 7936;


        /// <summary>
        /// Attribute values keyed by attribute name. _LoadProperties fills them for the view and
        /// the save path reads them back, so a missing key leaves that attribute unchanged.
        /// </summary>
        private Dictionary<string, object> _Properties = new Dictionary<string, object>();

        public Dictionary<string, object> Properties
        {
            get
            {
                return _Properties;
            }
            set
            {
                _Properties = value;
            }
        }

        private Dictionary<string, Dictionary<string, object>> _PartialProperties = new Dictionary<string, Dictionary<string, object>>();

        public Dictionary<string, Dictionary<string, object>> PartialProperties
        {
            get
            {
                return _PartialProperties;
            }
            set
            {
                _PartialProperties = value;
            }
        }

        public EditMode EditMode { get; set; }

        public ViewMode ViewMode { get; set; }

        #endregion

        /// <summary>
        /// Fills Properties and DisplayName for ObjectOID. The opened holder lives only for this
        /// call, so form controllers can reach it only from BeforeLoad and AfterLoad.
        /// </summary>
        public void Load(ApplicationController applicationController)
        {
            try
            {
                var jalmeZoSession = applicationController.SessionJalmeZo;

                // ObjectOID must hold a string that ToOID can parse. The finally block disposes
                // and clears the holder even when a later step throws.
                ObjectHolder = jalmeZoSession.OpenObject(ObjectOID.ToOID());
                // This runs before IsNew is refreshed below, so it sees the value IsNew held
                // before this call, which is false on a freshly created model.
                _SetReadFlag();

                var holderExtender = ObjectHolder as IObjectHolderExtender;
                if (holderExtender != null)
                {
                    // An object that the holder does not yet allow to be saved to the server is
                    // treated as new.
                    IsNew = !holderExtender.AllowSavingToServer;
                }

                holderExtender = ObjectHolder.Parent as IObjectHolderExtender;
                if (holderExtender != null)
                {
                    // When the parent holder keeps its changes off the server, this object's saves
                    // go to memory as well. A parent that is not an extender leaves SaveToMemory
                    // as it was.
                    SaveToMemory = !holderExtender.AllowSavingToServer;
                }

                // Controllers must exist before the hooks below. BeforeLoad runs on every
                // controller before any value is read, and AfterLoad runs only after all values
                // are in Properties.
                _InitPartialViewObjectControllers(applicationController);

                foreach (var item in _PartialViewObjectControllers)
                {
                    item.Value.BeforeLoad();
                }

                _LoadProperties(ObjectHolder, jalmeZoSession);

                foreach (var item in _PartialViewObjectControllers)
                {
                    item.Value.AfterLoad();
                }
            }
            finally
            {
                if (ObjectHolder != null)
                {
                    ObjectHolder.Dispose();
                    ObjectHolder = null;
                }
            }
        }

        /// <summary>
        /// For an object that is not new, marks both ObjectOID and OpeningOID as read on the
        /// server; the OID comparer makes the set keep one entry when both name the same object.
        /// For a new object, it sets the holder's ObjectReaded flag unless that flag already exists
        /// and is true.
        /// </summary>
        private void _SetReadFlag()
        {
            if (IsNew == false)
            {
                var oidSet = new HashSet<OID>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
                oidSet.Add(ObjectOID.ToOID());
                oidSet.Add(OpeningOID.ToOID());

                ObjectHolderReadingHelper.SetReadingFlags(
                    ObjectHolder.Session,
                    true,
                    oidSet.ToArray());
                return;
            }

            if (ObjectHolder[PropertyTags.ObjectReaded].Exists && ObjectHolder[PropertyTags.ObjectReaded].BoolValue)
            {
                return;
            }
            ObjectHolder[PropertyTags.ObjectReaded].BoolValue = true;
        }

        /// <summary>
        /// ScriptIgnore keeps these members out of JavaScriptSerializer output, so the session,
        /// holder and form data are not serialized with the model.
        /// </summary>
        [ScriptIgnore]
        public IJalmeZoSession JalmeZoSession { get; private set; }

        [ScriptIgnore]
        public IObjectHolder ObjectHolder { get; private set; }

        /// <summary>
        /// Stores the session and rebuilds the form list on every call, but creates one controller
        /// per visible form only the first time. Later calls keep the existing controllers even if
        /// the form list has changed.
        /// </summary>
        private void _InitPartialViewObjectControllers(ApplicationController applicationController)
        {
            JalmeZoSession = applicationController.SessionJalmeZo;

            _InitializeFormInfos(applicationController.SessionJalmeZo, applicationController.UserSettingsManager);

            if (_PartialViewObjectControllers.Count > 0) return;

            var formInfos = FormInfos;
            if (formInfos == null) return;

            foreach (var formInfo in formInfos)
            {
                // A form that returns null gets no entry, so GetPartialViewObjectController
                // returns null for that form.
                IPartialViewObjectController partialViewObjectController = formInfo.CreateObjectController(applicationController, this);
                if (partialViewObjectController != null)
                {
                    _PartialViewObjectControllers[formInfo] = partialViewObjectController;
                }
            }
        }

        [ScriptIgnore]
        public bool IsNew { get; private set; }

        [ScriptIgnore]
        public string DisplayName { get; private set; }

        /// <summary>
        /// Returns the license owner text, prefixed with the formatted expiry warning when the
        /// expiry date parses and is at most 14 days away. Example: an expiry 10 days ahead gives
        /// 10 &lt;= 14, so the result is "warning - owner". An expiry already past gives a negative
        /// count and also warns. An empty or unparsable date returns just the owner.
        /// </summary>
        private string _GetLicenseInfo(IJalmeZoSession session)
        {
            string res = session.GetLicenseValue(_LICENSE_EXPIRE_KEY);
            string owner = session.GetLicenseValue(_LICENSE_OWNER_KEY);
            var warn = owner;

            if (!string.IsNullOrEmpty(res))
            {
                DateTime expire;
                // AssumeUniversal treats a date without a zone as UTC. Without AdjustToUniversal,
                // the parsed value comes back as local time, which matches DateTime.Now in the
                // subtraction.
                if (DateTime.TryParse(res, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out expire))
                {

                    if ((expire - DateTime.Now).TotalDays <= 14)
                    {
                        var warning = string.Format(Resource.WarningExpireDate, expire);

                        warn = string.Format("{0} - {1}", warning, owner);
                    }
                }
            }

            return warn;
        }

        /// <summary>
        /// Sets DisplayName to the object name, category name and license text joined by dashes.
        /// Every category attribute not ignored by the forms is then copied into Properties under
        /// its name, overwriting any earlier value.
        /// </summary>
        private void _LoadProperties(IObjectHolder objectHolder, IJalmeZoSession session)
        {
            string warning = _GetLicenseInfo(session);
            DisplayName = string.Format("{0} - {1} - {2}", objectHolder.DisplayName, objectHolder.Category.DisplayName, warning);
            
            var ignoreTags = FormManager.GetIgnoredTags(FormInfos);

            foreach (var attributeDescriptionHolder in objectHolder.Category.Attributes)
            {
                if (!ignoreTags.ContainsKey(attributeDescriptionHolder.Tag))
                {
                    Properties[attributeDescriptionHolder.Name] = GetJSONValue(objectHolder, attributeDescriptionHolder);
                }
            }
        }

        /// <summary>
        /// Converts one attribute into a value the view can serialize. Returns null for null
        /// arguments, for missing values and for history data that is not Text. The checks run in
        /// order: OID link lists give a split string only in the two single-line formats; Text
        /// history data is decoded as UTF-8; single OID links give their string representation; any
        /// other type returns the raw Value.
        /// </summary>
        public static object GetJSONValue(IObjectHolder objectHolder, IAttributeDescriptionHolder attributeDescriptionHolder)
        {
            if (objectHolder == null || attributeDescriptionHolder == null) return null;

            if (attributeDescriptionHolder.Tag.Type == _TAG_TYPE_OID_LINK_LIST)
            {
                if (objectHolder[attributeDescriptionHolder.Tag].Exists)
                {
                    if (attributeDescriptionHolder.Format == AttributeFormat.ObjectReferencesSingleLine || attributeDescriptionHolder.Format == AttributeFormat.LinkedDocumentsSingleLine)
                    {
                        return objectHolder[attributeDescriptionHolder.Tag].OIDs.ToSplitString();
                    }
                }
                // A list in any other format, or with no value, is not sent to the view.
                return null;
            }

            if (objectHolder[attributeDescriptionHolder.Tag].Exists && attributeDescriptionHolder.Tag.Type == _TAG_TYPE_HIST_DATA
                && attributeDescriptionHolder.Format == AttributeFormat.Text)
            {
                try
                {
                    // Any failure here is swallowed, and the attribute is sent as null instead of
                    // failing the whole load.
                    return Encoding.UTF8.GetString(objectHolder[attributeDescriptionHolder.Tag].BinaryValue);
                }
                catch
                {
                }

                return null;
            }

            // History data that reaches this point either has no value or is not in Text format,
            // and it is never sent.
            if (!objectHolder[attributeDescriptionHolder.Tag].Exists || attributeDescriptionHolder.Tag.Type == _TAG_TYPE_HIST_DATA)
            {
                return null;
            }

            //string oid - return string representation
            if (objectHolder[attributeDescriptionHolder.Tag].Exists && attributeDescriptionHolder.Tag.Type == _TAG_TYPE_OID_LINK)
            {
                return objectHolder[attributeDescriptionHolder.Tag].OID.ToStringRepresentation();
            }
            return objectHolder[attributeDescriptionHolder.Tag].Value;
        }

        /// <summary>
        /// Validates required fields, writes every editable posted value into the holder, then
        /// saves. Returns false without writing anything when validation fails. attributes2 is read
        /// at the same index as attributes, so GetAttributesDescription2 must return one entry per
        /// attribute, in the same order.
        /// </summary>
        private bool _SaveProperties(ApplicationController applicationController, IObjectHolder objectHolder)
        {
            // DisplayName here is only the object's own name, without the category and license
            // parts that _LoadProperties adds.
            DisplayName = objectHolder.DisplayName;

            var ignoreTags = FormManager.GetIgnoredTags(FormInfos);

            var attributes = objectHolder.Category.Attributes;
            var attributes2 = applicationController.SessionJalmeZo.CategoriesManager.GetAttributesDescription2(attributes);

            if (!_ValidateRequiredFileds(applicationController, attributes, attributes2))
            {
                return false;
            }

            for (var i = 0; i < attributes.Length; i++)
            {
                // Read-only attributes are skipped even when the post contains a value for them.
                if (attributes2[i].ReadOnly)
                {
                    continue;
                }

                var attributeDescriptionHolder = attributes[i];

                // An attribute absent from Properties keeps its stored value. A present but empty
                // value deletes the stored value through SetProperty.
                if (!ignoreTags.ContainsKey(attributeDescriptionHolder.Tag) && Properties.TryGetValue(attributeDescriptionHolder.Name, out var value))
                {
                    PartialFormModel.SetProperty(objectHolder, attributeDescriptionHolder.Tag, attributeDescriptionHolder.Format, value);
                }
            }

            // A new object that is not saving to memory goes through the cascading first save,
            // after which it is no longer new.
            if (IsNew && SaveToMemory == false)
            {
                _CascadeSaveToServer(objectHolder);
                IsNew = false;
            }
            else
            {
                var holderExtender = objectHolder as IObjectHolderExtender;
                if (holderExtender != null)
                {
                    // An object not yet allowed on the server becomes allowed unless SaveToMemory
                    // is set, and IsNew then mirrors whether the object is still held back. An
                    // object that is already allowed stays allowed.
                    if (!holderExtender.AllowSavingToServer)
                    {
                        holderExtender.AllowSavingToServer = SaveToMemory == false;
                    }

                    IsNew = holderExtender.AllowSavingToServer == false;
                }

                // This SaveChanges also runs for holders that are not extenders, and for those
                // IsNew keeps its previous value.
                objectHolder.SaveChanges();
            }

            // unlock
            if (objectHolder.Locked)
                objectHolder.Locked = false;

            return true;
        }

        /// <summary>
        /// Switches an extender holder that is still held back to server saving, includes unsaved
        /// objects in its containers, and saves. A holder that is not an extender, or is already
        /// allowed, returns without saving.
        /// </summary>
        private void _CascadeSaveToServer(IObjectHolder objectHolder)
        {
            if (!(objectHolder is IObjectHolderExtender objectHolderExtender) || objectHolderExtender.AllowSavingToServer) return;

            objectHolderExtender.AllowSavingToServer = true;
            objectHolderExtender.IncludeUnsavedObjectsInContainers = true;
            objectHolder.SaveChanges();
        }

        [SuppressMessage("Microsoft.Globalization", "CA1304:SpecifyCultureInfo", MessageId = "System.Convert.ToInt16(System.String)")]
        [SuppressMessage("Microsoft.Globalization", "CA1304:SpecifyCultureInfo", MessageId = "System.Convert.ToInt64(System.String)")]
        [SuppressMessage("Microsoft.Globalization", "CA1304:SpecifyCultureInfo", MessageId = "System.Convert.ToInt32(System.String)")]
        public static void SetProperty(IObjectHolder objectHolder, TPropertyTag tag, AttributeFormat format, object value)
        {
            if (tag.Type == _TAG_TYPE_STRING)
            {
                var strValue = WebTypeConverter.ToString(value);
                if (!string.IsNullOrEmpty(strValue))
                {
                    objectHolder[tag].StringValue = strValue;
                }
                else
                {
                    objectHolder[tag].DeleteValue();
                }
            }
            else if (tag.Type == _TAG_TYPE_BOOL)
            {
                var boolValue = WebTypeConverter.ToBool(value);
                if (boolValue.HasValue)
                {
                    objectHolder[tag].BoolValue = boolValue.Value;
                }
                else
                {
                    objectHolder[tag].DeleteValue();
                }
            }
            else if (tag.Type == _TAG_TYPE_SHORT)
            {
                var decValue = WebTypeConverter.ToDecimal(value);
                if (decValue.HasValue)
                {
                    // Convert.ToInt16 rounds a decimal to the nearest integer, with halves going
                    // to even, so 2.5 stores 2 and 3.5 stores 4. A value outside the Int16 range
                    // throws OverflowException, which is not caught; the long and int branches
                    // behave the same way for their ranges.
                    objectHolder[tag].ShortValue = Convert.ToInt16(decValue.Value);
                }
                else
                {
                    objectHolder[tag].DeleteValue();
                }
            }
            else if (tag.Type == _TAG_TYPE_LONG)
            {
                var decValue = WebTypeConverter.ToDecimal(value);
                if (decValue.HasValue)
                {
                    objectHolder[tag].LongValue = Convert.ToInt64(decValue.Value);
                }
                else
                {
                    objectHolder[tag].DeleteValue();
                }
            }
            else if (tag.Type == _TAG_TYPE_INT)
            {
                var decValue = WebTypeConverter.ToDecimal(value);
                if (decValue.HasValue)
                {
                    objectHolder[tag].IntValue = Convert.ToInt32(decValue.Value);
                }
                else
                {
                    objectHolder[tag].DeleteValue();
                }
            }
            else if (tag.Type == _TAG_TYPE_FLOAT || tag.Type == _TAG_TYPE_DOUBLE)
            {
                var decValue = WebTypeConverter.ToDecimal(value);
                if (decValue.HasValue)
                {
                    // Float and double tags both receive the decimal itself through Value.
                    objectHolder[tag].Value = decValue.Value;
                }
                else
                {
                    objectHolder[tag].DeleteValue();
                }
            }
            else if (tag.Type == _TAG_TYPE_DATETIME)
            {
                var dateValue = WebTypeConverter.ToDateTime(value);
                if (dateValue.HasValue)
                {
                    objectHolder[tag].DateValue = dateValue.Value;
                }
                else
                {
                    objectHolder[tag].DeleteValue();
                }
            }
            else if (tag.Type == _TAG_TYPE_OID_LINK)
            {
                var oidValue = WebTypeConverter.ToOID(value);
                // A value that converts but is unspecified is treated like an empty one and
                // deletes the link.
                if (oidValue.HasValue && (oidValue.Value.IsUnspecified() == false))
                {
                    objectHolder[tag].OID = oidValue.Value;
                }
                else
                {
                    objectHolder[tag].DeleteValue();
                }
            }
            else if (tag.Type == _TAG_TYPE_OID_LINK_LIST && (format == AttributeFormat.ObjectReferencesSingleLine || format == AttributeFormat.LinkedDocumentsSingleLine))
            {
                OID[] oidValues = null;

                try
                {
                    // Any conversion failure is swallowed and leaves oidValues null, so unparsable
                    // input deletes the list.
                    oidValues = WebTypeConverter.ToOIDs(value);
                }
                catch
                {
                }

                // Only the first OID is tested, so a list whose first entry is empty or
                // unspecified is deleted as a whole.
                if (oidValues != null && oidValues.Length > 0 && oidValues[0].IsEmptyOrUnspecified() == false)
                {
                    objectHolder[tag].Value = oidValues;
                }
                else
                {
                    objectHolder[tag].DeleteValue();
                }
            }
            else if (tag.Type == _TAG_TYPE_HIST_DATA && format == AttributeFormat.Text)
            {
                var strValue = WebTypeConverter.ToString(value);
                if (!string.IsNullOrEmpty(strValue))
                {
                    // Text history data is stored as UTF-8 bytes, the reverse of the decoding in
                    // GetJSONValue.
                    objectHolder[tag].BinaryValue = Encoding.UTF8.GetBytes(strValue);
                }
                else
                {
                    objectHolder[tag].DeleteValue();
                }
            }
        }

        #region Validate

        /// <summary>
        /// Collects the display names of required attributes that lack a usable posted value into
        /// one message for ViewBag.ErrorResultSaveForm, and returns true only when none is missing.
        /// Bool attributes are never required, and OID link lists are not required while the object
        /// is new. A value counts as present only if it is a string array whose first entry is
        /// non-empty; dates must also convert and OID links must be specified. Example: missing
        /// Title and Date yields ErrorMessage followed by "Title", "Date".
        /// </summary>
        private bool _ValidateRequiredFileds(ApplicationController applicationController, IAttributeDescriptionHolder[] attributes, AttributeDescription2[] attributes2)
        {
            string errMessage = Resource.ErrorMessage;
            bool errMessageEmpty_l = false;
            for (int i = 0; i < attributes.Length; i++)
            {
                var attributeDescriptionHolder = attributes[i];

                if (attributes2[i].ValueRequired == false)
                    continue;

                if (attributeDescriptionHolder.Tag.Type == _TAG_TYPE_BOOL)
                {
                    // ігнорує ValueRequired для type=bool
                    continue;
                }

                if (attributeDescriptionHolder.Tag.Type == _TAG_TYPE_OID_LINK_LIST && IsNew)
                {
                    continue;
                }

                if (Properties.TryGetValue(attributeDescriptionHolder.Name, out object value))
                {
                    if (value is string[] strArrayValue)
                    {
                        if (strArrayValue.Length > 0 && string.IsNullOrEmpty(strArrayValue[0]) == false)
                        {
                            if (attributeDescriptionHolder.Tag.Type == _TAG_TYPE_DATETIME)
                            {
                                if ((WebTypeConverter.ToDateTime(value)) != null)
                                    // дата не порожня
                                    continue;
                            }
                            else if (attributeDescriptionHolder.Tag.Type == _TAG_TYPE_OID_LINK || attributeDescriptionHolder.Tag.Type == _TAG_TYPE_OID_LINK_LIST)
                            {
                                if (StringExtender.ToOID(strArrayValue[0]).IsUnspecified() == false)
                                    continue;
                            }
                            else
                            {
                                continue;
                            }

                        }
                    }
                }

                // A comma separator goes before every name after the first.
                if (errMessageEmpty_l)
                {
                    errMessage += ", ";
                }
                errMessage += ($"\"{ attributeDescriptionHolder.DisplayName }\"");
                errMessageEmpty_l = true;
            }

            if (errMessageEmpty_l)
            {
                applicationController.ViewBag.ErrorResultSaveForm = errMessage;
            }
            return !errMessageEmpty_l;
        }

        #endregion

        /// <summary>
        /// Writes Properties back to ObjectOID's object and returns false when required fields are
        /// missing, in which case AfterSave is not called. The holder is disposed in every case.
        /// </summary>
        public bool Save(ApplicationController applicationController)
        {
            try
            {
                ObjectHolder = applicationController.SessionJalmeZo.OpenObject(ObjectOID.ToOID());

                var holderExtender = ObjectHolder as IObjectHolderExtender;
                if (holderExtender != null)
                {
                    // IsNew is read from the holder before saving, because both validation and
                    // _SaveProperties branch on it.
                    IsNew = !holderExtender.AllowSavingToServer;
                }

                // form controllers
                _InitPartialViewObjectControllers(applicationController);

                foreach (var item in _PartialViewObjectControllers)
                {
                    // BeforeSave runs on every controller before validation and before any value
                    // is written.
                    item.Value.BeforeSave();
                }

                if (!_SaveProperties(applicationController, ObjectHolder))
                {
                    return false;
                }
                // A new object gets its own OID from the server as it is saved: the form goes on with that one.
                ObjectOID = ObjectHolder.Id.ToStringRepresentation();

                foreach (var item in _PartialViewObjectControllers)
                {
                    item.Value.AfterSave();
                }

                return true;
            }
            finally
            {
                if (ObjectHolder != null)
                {
                    ObjectHolder.Dispose();
                    ObjectHolder = null;
                }
            }
        }

        /// <summary>
        /// Without an ObjectOID there are no forms. Otherwise every form that FormManager returns
        /// for the object starts visible and shown on load, and then the system forms are hidden.
        /// </summary>
        private void _InitializeFormInfos(IJalmeZoSession jalmeZoSession, IUserSettingsManager userSettingsManager)
        {
            if (string.IsNullOrWhiteSpace(ObjectOID))
            {
                FormInfosHolders = new FormInfoHolder[0];
            }
            else
            {
                var formInfos = FormManager.GetFormInfos(jalmeZoSession, userSettingsManager, ObjectOID).
                    Select(item => new FormInfoHolder { FormInfo = item, Visible = true, ShowInLoad = true }).ToArray();
                _HideSystemForms(formInfos);
                FormInfosHolders = formInfos;
            }
        }

        /// <summary>
        /// Hides four system container forms, matched ordinally by their exact unique names. A form
        /// is checked only when it is a CustomPartialContainerInfo with a non-blank ContainerTag;
        /// all other forms stay visible.
        /// </summary>
        private void _HideSystemForms(FormInfoHolder[] formInfoHolders)
        {
            if (formInfoHolders == null) return;

            foreach (FormInfoHolder formInfoHolder in formInfoHolders)
            {
                CustomPartialContainerInfo containerInfo = formInfoHolder.FormInfo as CustomPartialContainerInfo;
                if (containerInfo != null && !string.IsNullOrWhiteSpace(containerInfo.ContainerTag))
                {
                    if (string.CompareOrdinal(containerInfo.UniqueName, "Dynamic Web form - JalmeZo.System.Data.DigitalSignature.Object with digital signatures\\Object digital signatures") == 0)
                    {
                        formInfoHolder.Visible = false;
                    }
                    else if (string.CompareOrdinal(containerInfo.UniqueName, "Dynamic Web form - JalmeZo.Business logic.Container with grouped view\\Grouped views") == 0)
                    {
                        formInfoHolder.Visible = false;
                    }
                    else if (string.CompareOrdinal(containerInfo.UniqueName, "Dynamic Web form - JalmeZo.Business logic.Publication\\Access") == 0)
                    {
                        formInfoHolder.Visible = false;
                    }
                    else if (string.CompareOrdinal(containerInfo.UniqueName, "Dynamic Web form - JalmeZo.System.Data.User folders storage\\Signatures") == 0)
                    {
                        formInfoHolder.Visible = false;
                    }
                }
            }
        }

        [ScriptIgnore]
        public FormInfoHolder[] FormInfosHolders { get; private set; }

        /// <summary>
        /// Returns only visible forms, built into a new array on each read. FormInfosHolders must
        /// be set by _InitializeFormInfos before this property is read.
        /// </summary>
        [ScriptIgnore]
        public IFormInfo[] FormInfos
        {
            get
            {
                return FormInfosHolders.Where(item => item.Visible).Select(item => item.FormInfo).ToArray();
            }
        }

        /// <summary>
        /// Returns the controller created for the form, or null for a null form or for a form that
        /// has no controller.
        /// </summary>
        public IPartialViewObjectController GetPartialViewObjectController(IPartialFormInfo partialViewFormInfo)
        {
            if (partialViewFormInfo == null) return null;

            IPartialViewObjectController partialViewObjectController;
            _PartialViewObjectControllers.TryGetValue(partialViewFormInfo, out partialViewObjectController);
            return partialViewObjectController;
        }

        /// <summary>
        /// OpeningOID is marked as read together with ObjectOID when an object that is not new is
        /// loaded.
        /// </summary>
        public string OpeningOID { get; set; }
        public bool SaveToMemory { get; set; }

        /// <summary>
        /// Builds an element prefix from the hash of ObjectOID, with the hash of AdditionalPrefix
        /// in front when one is set. Example: hashes 12 for ObjectOID and 34 for AdditionalPrefix
        /// give x34_x12, and with no AdditionalPrefix the result is x12.
        /// </summary>
        public string Prefix
        {
            get
            {
                var prefixHash = "x" + HashCodeHelper.GetStringHashCode(ObjectOID);
                if (string.IsNullOrWhiteSpace(AdditionalPrefix))
                {
                    return prefixHash;
                }
                else
                {
                    return "x" + HashCodeHelper.GetStringHashCode(AdditionalPrefix) + "_" + prefixHash;
                }
            }
        }

        public string AdditionalPrefix { get; set; }

        public string FunctionJSOnLoadPage { get; set; }
        public string FunctionJSArguments { get; set; }

        /// <summary>
        /// Controllers keyed by form, filled once by _InitPartialViewObjectControllers and kept for
        /// the life of the model.
        /// </summary>
        private readonly Dictionary<IFormInfo, IPartialViewObjectController> _PartialViewObjectControllers = new Dictionary<IFormInfo, IPartialViewObjectController>();
    }
}
