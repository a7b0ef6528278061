/*
 * Holds web client display preferences: rows per grid, a reload timeout, navigation flags and the
 * lite-mode placement. The lite-mode placement is stored as the string LiteModePositionData so it
 * reaches XML as text. The XML-ignored LiteModePosition property maps between that string, the
 * LiteMode flag and the enum. Every setter raises Dirty only on a changed value.
 */
using System;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient
{
    [Serializable]
    public class WebClientSettings : BaseSettings
    {
        /// <summary>
        /// The defaults go through the setters, so a new instance already reads Dirty. For example,
        /// GridRowCount moves from 0 to 20, and the lite-mode position string moves from null to
        /// "None".
        /// </summary>
        public WebClientSettings()
        {
            this.GridRowCount = 20;
            this.GridReloadTimeout = 60;
            this.ShowDocumentInNewWindow = false;
            this.ReturnToPreviousPage = true;
            // Setting None also turns LiteMode off and stores the text "None".
            this.LiteModePosition = LiteModePositionEnum.None;
        }

        /// <summary>
        /// Количество строк в таблице
        /// </summary>
        int _GridRowCount;

        public int GridRowCount
        {
            get
            {
                return _GridRowCount;
            }
            set
            {
                if (_GridRowCount != value)
                {
                    this.Dirty = true;
                }
                _GridRowCount = value;
            }
        }

        /// <summary>
        /// Таймаут обновления объектов в таблице
        /// </summary>
        int _GridReloadTimeout;

        public int GridReloadTimeout
        {
            get
            {
                return _GridReloadTimeout;
            }
            set
            {
                if (_GridReloadTimeout != value)
                {
                    this.Dirty = true;
                }
                _GridReloadTimeout = value;
            }
        }

        /// <summary>
        /// Показывать объекты в отдельной вкладке
        /// </summary>
        bool _ShowDocumentInNewWindow;

        public bool ShowDocumentInNewWindow
        {
            get
            {
                return _ShowDocumentInNewWindow;
            }
            set
            {
                if (_ShowDocumentInNewWindow != value)
                {
                    this.Dirty = true;
                }
                _ShowDocumentInNewWindow = value;
            }
        }

        /// <summary>
        /// Возвращаться на предыдущую страницу
        /// </summary>
        bool _ReturnToPreviousPage;

        public bool ReturnToPreviousPage
        {
            get
            {
                return _ReturnToPreviousPage;
            }
            set
            {
                if (_ReturnToPreviousPage != value)
                {
                    this.Dirty = true;
                }
                _ReturnToPreviousPage = value;
            }
        }

        bool _NotifyOnExitFromDocumentOnEdit;

        public bool NotifyOnExitFromDocumentOnEdit
        {
            get
            {
                return _NotifyOnExitFromDocumentOnEdit;
            }
            set
            {
                // This flag is not assigned in the constructor, so it starts false.
                if (_NotifyOnExitFromDocumentOnEdit != value)
                {
                    this.Dirty = true;
                }
                _NotifyOnExitFromDocumentOnEdit = value;
            }
        }

        bool _LiteMode;

        public bool LiteMode
        {
            get
            {
                return _LiteMode;
            }
            set
            {
                if (_LiteMode != value)
                {
                    this.Dirty = true;
                }
                _LiteMode = value;
            }
        }

        string _LiteModePosition;

        /// <summary>
        /// Accepts any string without validation; the typed property below decides how the text is
        /// interpreted.
        /// </summary>
        public string LiteModePositionData
        {
            get 
            { 
                return _LiteModePosition; 
            }
            set
            {
                if (_LiteModePosition != value)
                {
                    this.Dirty = true;
                }
                _LiteModePosition = value;
            }
        }

        [XmlIgnore]
        public LiteModePositionEnum LiteModePosition
        {
            // When LiteMode is off, the result is None whatever the stored text. When LiteMode is
            // on and the text is null, empty or not an enum name, the result is BeforeCard. For
            // example, LiteMode true with the text "X" gives BeforeCard. This TryParse overload is
            // case-sensitive and also accepts numeric strings.
            get
            {
                if (!this.LiteMode)
                {
                    return  LiteModePositionEnum.None;
                }

                LiteModePositionEnum liteModePosition;
                if (!Enum.TryParse(this.LiteModePositionData, out liteModePosition))
                {
                    return LiteModePositionEnum.BeforeCard;
                }

                return liteModePosition;
            }
            set
            {
                // Any value other than None turns LiteMode on. ToString writes the enum name, or
                // digits for an undefined value, and the getter can parse either form back.
                this.LiteMode = value != LiteModePositionEnum.None;
                this.LiteModePositionData = value.ToString();
            }
        }
    }
}
