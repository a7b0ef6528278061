/*
 * Root of a user's settings. It owns the sub-setting groups plus many flat preferences, and
 * persists the whole tree as XML through one shared static serializer. Dirty reads true when the
 * Mail, WebClient, Culture, RoutePoint or ObjectContainer group is dirty, or when this object's
 * own flag is set. ResetDirty clears those same groups and the flag. LoadFromStream deserializes,
 * clears the dirty state raised by the serializer's setter calls, then lets Initialize fill in
 * missing groups. SaveToStream writes and then clears. Most setters raise the flag only on a
 * changed value; the array setters follow rules of their own.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.UserSettings.ObjectContainer;
using Dravodor.JalmeZo.ApplicationServer.UserSettings.Culture;
using Dravodor.JalmeZo.ApplicationServer.UserSettings.Mail;
using Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient;
using Dravodor.JalmeZo.ApplicationServer.UserSettings.DigitalSignature;
using Dravodor.JalmeZo.ApplicationServer.UserSettings.Route;
using Dravodor.JalmeZo.ApplicationServer.UserSettings.ArchiveServers;
using Dravodor.JalmeZo.ApplicationServer.UserSettings.SignerInfos;

namespace Dravodor.JalmeZo.ApplicationServer.UserSettings
{
    /// <summary>
    /// UserSettingsData Class
    /// </summary>
    [Serializable]
    public class UserSettingsData
    {
        /// <summary>
        /// Covers only the flat properties declared in this class. Group changes are tracked in the
        /// groups themselves and combined by the Dirty getter.
        /// </summary>
        bool _Dirty = false;

        [XmlIgnore]
        public bool Dirty
        {
            // Groups are checked in order and the first dirty one returns true. Null groups are
            // skipped, because they can be missing until Initialize runs.
            get
            {
                if (this.Mail != null && this.Mail.Dirty)
                {
                    return true;
                }

                if (this.WebClient != null && this.WebClient.Dirty)
                {
                    return true;
                }

                if (this.Culture != null && this.Culture.Dirty)
                {
                    return true;
                }

                if ( RoutePoint != null && RoutePoint.Dirty )
                {
                    return true;
                }

                if ( this.ObjectContainer != null && this.ObjectContainer.Dirty )
                {
                    return true;
                }

                return _Dirty;
            }
            // Private, so only this class's own setters and ResetDirty write the flag; the group
            // flags are never written here.
            private set
            {
                _Dirty = value;
            }
        }

        /// <summary>
        /// Each group clears its own flag. The final assignment clears only _Dirty, because the
        /// private setter writes nothing else.
        /// </summary>
        public void ResetDirty()
        {
            if (this.Mail != null)
            {
                this.Mail.ResetDirty();
            }

            if (this.WebClient != null)
            {
                this.WebClient.ResetDirty();
            }

            if (this.Culture != null)
            {
                this.Culture.ResetDirty();
            }

            if ( RoutePoint != null )
            {
                RoutePoint.ResetDirty();
            }

            if ( this.ObjectContainer != null )
            {
                this.ObjectContainer.ResetDirty();
            }

            this.Dirty = false;
        }

        #region Sub settings

        /// <summary>
        /// The groups have public get and set, so XmlSerializer writes each one as a child element.
        /// An element missing from the XML leaves its group null until Initialize creates it.
        /// </summary>
        public MailSettings Mail { get; set; }
        public WebClientSettings WebClient { get; set; }
        public CultureSettings Culture { get; set; }
        public RoutePointSettings RoutePoint { get; set; }
        public ObjectContainerSettings ObjectContainer { get; set; }
        public DigitalSignatureSettings DigitalSignature { get; set; }
        #endregion

        #region Database Object settings

        /// <summary>
        /// Defaults to true, so a file without this element keeps automatic locking on.
        /// </summary>
        private bool _AutomaticLockObjects = true;

        public bool AutomaticLockObjects
        {
            get
            {
                return _AutomaticLockObjects;
            }
            set
            {
                if (_AutomaticLockObjects != value)
                {
                    this.Dirty = true;
                }
                _AutomaticLockObjects = value;
            }
        }

        #endregion

        #region User Interface Localization settings

        /// <summary>
        /// Field initializers read CurrentCulture when the object is constructed. Defaults
        /// therefore follow the culture of the constructing thread, and values from XML overwrite
        /// them through the setter.
        /// </summary>
        string _DateFormatPattern = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;

        public string DateFormatPattern
        {
            get
            {
                return _DateFormatPattern;
            }
            set
            {
                if (_DateFormatPattern != value)
                {
                    this.Dirty = true;
                }
                _DateFormatPattern = value;
            }
        }

        /// <summary>
        /// Joins the short date and long time patterns with a space. Under en-US, for example, this
        /// gives "M/d/yyyy h:mm:ss tt".
        /// </summary>
        string _DateTimeFormatPattern = String.Format("{0} {1}",
                                                    System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern,
                                                    System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern);

        public string DateTimeFormatPattern
        {
            get
            {
                return _DateTimeFormatPattern;
            }
            set
            {
                if (_DateTimeFormatPattern != value)
                {
                    this.Dirty = true;
                }
                _DateTimeFormatPattern = value;
            }
        }

        string _TimeFormatPattern = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern;

        public string TimeFormatPattern
        {
            get
            {
                return _TimeFormatPattern;
            }
            set
            {
                // Changing only this value makes Dirty true.
                if (_TimeFormatPattern != value)
                {
                    this.Dirty = true;
                }
                _TimeFormatPattern = value;
            }
        }

        bool _EnablePreviewFile = false;

        public bool EnablePreviewFile
        {
            get
            {
                return _EnablePreviewFile;
            }
            set
            {
                if (_EnablePreviewFile != value)
                {
                    this.Dirty = true;
                }
                _EnablePreviewFile = value;
            }
        }
        #endregion

        #region Tasks Localization settings

        /// <summary>
        /// Starts empty rather than null, because the setter calls CompareTo on the current value.
        /// </summary>
        string _RecurrentTaskTime = String.Empty;
        public string RecurrentTaskTime
        {
            get
            {
                return _RecurrentTaskTime;
            }
            set
            {
                // String.CompareTo uses the current culture, so strings that compare equal under
                // its rules count as unchanged. A null value compares as different and raises
                // Dirty.
                if (_RecurrentTaskTime.CompareTo(value) != 0)
                {
                    this.Dirty = true;
                }
                _RecurrentTaskTime = value;
            }
        }

        #endregion

        #region Document settings

        string[] _DisabledForCreationCategories;
        public string[] DisabledForCreationCategories
        {
            get
            {
                return _DisabledForCreationCategories;
            }
            set
            {
                // Dirty is raised on every assignment, even when the same array is assigned again.
                // The flag raised during deserialization is cleared by the reset in
                // LoadFromStream.
                this.Dirty = true;
                _DisabledForCreationCategories = value;
            }
        }

        #endregion

        #region Object container settings

        #region Main Form Settings
        bool _SearchPanelVisible = true;
        public bool SearchPanelVisible
        {
            get
            {
                return _SearchPanelVisible;
            }
            set
            {
                if (_SearchPanelVisible != value)
                {
                    this.Dirty = true;
                }
                _SearchPanelVisible = value;
            }
        }

        bool _ShowHiddenAttachments = false;

        public bool ShowHiddenAttachments
        {
            get
            {
                return _ShowHiddenAttachments;
            }
            set
            {
                if (_ShowHiddenAttachments != value)
                {
                    this.Dirty = true;
                }
                _ShowHiddenAttachments = value;
            }
        }

        bool _UserManagmentShowUserPhoto = false;

        public bool UserManagmentShowUserPhoto
        {
            get
            {
                return _UserManagmentShowUserPhoto;
            }
            set
            {
                if (_UserManagmentShowUserPhoto != value)
                {
                    this.Dirty = true;
                }
                _UserManagmentShowUserPhoto = value;
            }
        }

        string _LastSelectedDepartmentOID = String.Empty;
        public string LastSelectedDepartmentOID
        {
            get
            {
                return _LastSelectedDepartmentOID;
            }
            set
            {
                // Uses the same culture-sensitive CompareTo test as RecurrentTaskTime. The field
                // starts as String.Empty, so the first non-empty assignment raises Dirty.
                if (_LastSelectedDepartmentOID.CompareTo(value) != 0)
                {
                    this.Dirty = true;
                }
                _LastSelectedDepartmentOID = value;
            }
        }

        string _SaveAllFilesLastSelectedPath = String.Empty;
        public string SaveAllFilesLastSelectedPath
        {
            get
            {
                return _SaveAllFilesLastSelectedPath;
            }
            set
            {
                if (_SaveAllFilesLastSelectedPath.CompareTo(value) != 0)
                {
                    this.Dirty = true;
                }
                _SaveAllFilesLastSelectedPath = value;
            }
        }
        #endregion

        #region Default Form Settings

        /// <summary>
        /// Point is a struct, and Equals compares X and Y. Moving from (120,120) to (120,121), for
        /// example, raises Dirty.
        /// </summary>
        private Point _DefaultWindowFormLocation = new Point(120, 120);
        public Point DefaultWindowFormLocation
        {
            get
            {
                return _DefaultWindowFormLocation;
            }
            set
            {
                if (!_DefaultWindowFormLocation.Equals(value))
                {
                    this.Dirty = true;
                }
                _DefaultWindowFormLocation = value;
            }
        }

        private FormWindowState _DefaultWindowFormState = FormWindowState.Normal;
        public FormWindowState DefaultWindowFormState
        {
            get
            {
                return _DefaultWindowFormState;
            }
            set
            {
                if (!_DefaultWindowFormState.Equals(value))
                {
                    this.Dirty = true;
                }
                _DefaultWindowFormState = value;
            }
        }

        /// <summary>
        /// The default client size is 800 by 600. Size.Equals compares both Width and Height.
        /// </summary>
        private Size _DefaultWindowFormClientSize = new Size(800, 600);
        public Size DefaultWindowFormClientSize
        {
            get
            {
                return _DefaultWindowFormClientSize;
            }
            set
            {
                if (!_DefaultWindowFormClientSize.Equals(value))
                {
                    this.Dirty = true;
                }
                _DefaultWindowFormClientSize = value;
            }
        }

        #endregion

        /// <summary>
        /// Same culture-sensitive change test as the other string settings.
        /// </summary>
        string _ScaningFormat = String.Empty;
        public string ScaningFormat
        {
            get
            {
                return _ScaningFormat;
            }
            set
            {
                if (_ScaningFormat.CompareTo(value) != 0)
                {
                    this.Dirty = true;
                }
                _ScaningFormat = value;
            }
        }
        #endregion

        #region Archive servers settings

        private ArchiveServer[] _ArchiveServers;
        public ArchiveServer[] ArchiveServers
        {
            get
            {
                return _ArchiveServers;
            }
            // When both arrays are non-null, two empty arrays count as unchanged, and a length
            // difference stores the new array and raises Dirty. For equal lengths, count adds up
            // every pair of entries across the two arrays that have the same ServerURL. With [A,B]
            // replaced by [B,C], count is 1, which is not 2, so the new array is stored. When
            // count equals the length, neither Dirty nor the stored array changes. If either array
            // is null, the new value is stored and Dirty is raised.
            set
            {
                if (_ArchiveServers != null && value != null)
                {
                    if (_ArchiveServers.Length == 0 && value.Length == 0)
                    {
                        return;
                    }

                    if (_ArchiveServers.Length != value.Length)
                    {
                        this.Dirty = true;
                        _ArchiveServers = value;
                        return;
                    }

                    int count = 0;

                    for (int index = 0; index < _ArchiveServers.Length; index++)
                    {
                        for (int index2 = 0; index2 < value.Length; index2++)
                        {
                            // ServerURL values are compared with culture-sensitive CompareTo, and
                            // each entry's ServerURL is dereferenced.
                            if (_ArchiveServers[index].ServerURL.CompareTo(value[index2].ServerURL) == 0)
                            {
                                count++;
                            }
                        } 
                    }

                    if (_ArchiveServers.Length != count)
                    {
                        this.Dirty = true;
                        _ArchiveServers = value;
                        return;
                    }
                }
                else
                {
                    this.Dirty = true;
                    _ArchiveServers = value;
                }
            }
        }
        #endregion

        #region Digital Signature settings

        private SignerInfo[] _SignerInfos;
        public SignerInfo[] SignerInfos
        {
            get
            {
                return _SignerInfos;
            }
            // Same rules as ArchiveServers, but entries are matched by UserOID. Replacing [U1,U2]
            // with [U2,U3], for example, gives count 1, so the new array is stored and Dirty is
            // raised.
            set
            {
                if (_SignerInfos != null && value != null)
                {
                    if (_SignerInfos.Length == 0 && value.Length == 0)
                    {
                        return;
                    }

                    if (_SignerInfos.Length != value.Length)
                    {
                        this.Dirty = true;
                        _SignerInfos = value;
                        return;
                    }

                    int count = 0;

                    for (int index = 0; index < _SignerInfos.Length; index++)
                    {
                        for (int index2 = 0; index2 < value.Length; index2++)
                        {
                            if (_SignerInfos[index].UserOID.CompareTo(value[index2].UserOID) == 0)
                            {
                                count++;
                            }
                        }
                    }

                    if (_SignerInfos.Length != count)
                    {
                        this.Dirty = true;
                        _SignerInfos = value;
                        return;
                    }
                }
                else
                {
                    this.Dirty = true;
                    _SignerInfos = value;
                }
            }
        }

        bool _OverlaySigningWithMultipleKeys = false;

        public bool OverlaySigningWithMultipleKeys
        {
            get
            {
                return _OverlaySigningWithMultipleKeys;
            }
            set
            {
                if (_OverlaySigningWithMultipleKeys != value)
                {
                    this.Dirty = true;
                }
                _OverlaySigningWithMultipleKeys = value;
            }
        }
        #endregion

        #region WebClient Menu Settings

        /// <summary>
        /// One serializer for the whole settings tree, created once and shared by LoadFromStream
        /// and SaveToStream.
        /// </summary>
        private static readonly XmlSerializer _XmlSerializer = new XmlSerializer(typeof(UserSettingsData));

       
        #endregion

        private string[] _HiddenActions;
        public string[] HiddenActions
        {
            get
            {
                return _HiddenActions;
            }
            set
            {
                // Like DisabledForCreationCategories, this raises Dirty on every assignment, with
                // no comparison.
                this.Dirty = true;
                _HiddenActions = value;
            }
        }

        private bool _RequestPermissionToPreviewFile = true;
        public bool RequestPermissionToPreviewFile
        {
            get
            {
                return _RequestPermissionToPreviewFile;
            }
            set
            {
                if (_RequestPermissionToPreviewFile != value)
                {
                    this.Dirty = true;
                }
                _RequestPermissionToPreviewFile = value;
            }
        }

        /// <summary>
        /// Defaults to 1024; the unit is not stated in this class.
        /// </summary>
        private long _MinimumFileSize = 1024;

        public long MinimumFileSize
        {
            get
            {
                return _MinimumFileSize;
            }
            set
            {
                if (_MinimumFileSize != value)
                {
                    this.Dirty = true;
                }
                _MinimumFileSize = value;
            }
        }

        private bool _DeleteFilesAfterMerge = false;

        public bool DeleteFilesAfterMerge
        {
            get
            {
                return _DeleteFilesAfterMerge;
            }
            set
            {
                if (_DeleteFilesAfterMerge != value)
                {
                    // Writes the backing flag directly. This has the same effect as the private
                    // Dirty setter, which only stores _Dirty.
                    _Dirty = true;
                }
                _DeleteFilesAfterMerge = value;
            }
        }

        private int _NumberOfRoutes = 5;
        public int NumberOfRoutes
        {
            get
            {
                return _NumberOfRoutes;
            }
            set
            {
                // Compares through the property getter, which returns the same field as
                // _NumberOfRoutes.
                if (this.NumberOfRoutes != value)
                {
                    _Dirty = true;
                }
                _NumberOfRoutes = value;
            }
        }

        private int _NumberOfHiddenRoutes = 5;
        public int NumberOfHiddenRoutes
        {
            get
            {
                return _NumberOfHiddenRoutes;
            }
            set
            {
                if (_NumberOfHiddenRoutes != value)
                {
                    _Dirty = true;
                }
                _NumberOfHiddenRoutes = value;
            }
        }

        /// <summary>
        /// Deserialize throws InvalidOperationException on malformed XML. ResetDirty runs before
        /// Initialize, so groups that Initialize creates keep whatever dirty state their
        /// constructors give them. For example, if the XML has no Culture element, the new
        /// CultureSettings starts Dirty, and this object then reads Dirty right after loading. A
        /// missing WebClient element has the same effect, while a missing Mail element does not.
        /// </summary>
        public static UserSettingsData LoadFromStream(Stream stream)
        {
            UserSettingsData result = (UserSettingsData)_XmlSerializer.Deserialize(stream);
            result.ResetDirty();
            result.Initialize();

            return result;
        }

        /// <summary>
        /// userSettingsData must not be null. If Serialize throws, the dirty state is left as it
        /// was.
        /// </summary>
        public static void SaveToStream(UserSettingsData userSettingsData, Stream stream)
        {
            _XmlSerializer.Serialize(stream, userSettingsData);
            userSettingsData.ResetDirty();
        }

        /// <summary>
        /// Fills every group that is still null with a default instance, so callers can use the
        /// groups without null checks after loading.
        /// </summary>
        public void Initialize()
        {
            if (this.Mail == null)
            {
                this.Mail = new MailSettings();
            }
            if (this.WebClient == null)
            {
                this.WebClient = new WebClientSettings();
            }
            if (this.Culture == null)
            {
                this.Culture = new CultureSettings();
            }
            if ( this.RoutePoint == null )
            {
                this.RoutePoint = new RoutePointSettings();
            }
            if ( this.ObjectContainer == null )
            {
                this.ObjectContainer = new ObjectContainerSettings();
            }
            if ( this.DigitalSignature == null )
            {
                this.DigitalSignature = new DigitalSignatureSettings();
            }

            // Runs after the null check above, so ObjectContainer is always present here. This
            // call then recreates its child group if that child is missing.
            this.ObjectContainer.Initialize();
        }
    }
}
