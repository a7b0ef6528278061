/*
 * Holds a user's defaults for composing mail and persists them as XML through one static
 * serializer that every load and save shares. Each setter raises Dirty only when the value
 * changes. XmlSerializer cannot write a Font, because Font lacks a parameterless constructor, so
 * BodyFont is excluded and round-trips as text through SerializeBodyFont and FontXmlConverter. The
 * serializer assigns properties through their setters, which raises Dirty, so LoadFromStream
 * clears the flag after reading. SaveToStream clears it after writing.
 */
using System;
using System.Xml.Serialization;
using System.Drawing;
using System.IO;
using System.ComponentModel;
using Dravodor.JalmeZo.ApplicationServer.Messaging;

namespace Dravodor.JalmeZo.ApplicationServer.UserSettings.Mail
{
    [Serializable]
    public class MailSettings : BaseSettings
    {
        /// <summary>
        /// Created once and reused by LoadFromStream and SaveToStream, so the serializer setup for
        /// this type happens a single time.
        /// </summary>
        private static readonly XmlSerializer _XmlSerializer = new XmlSerializer(typeof(MailSettings));        

        /// <summary>
        /// The defaults are written straight to the fields rather than through the setters, so a
        /// new instance is not Dirty. Importance starts at 1, and Label and the flags start at zero
        /// or false.
        /// </summary>
        public MailSettings()
        {
            this._BodyFont = new Font("Calibri", 12.0f);
            this._BodyType = BodyType.Html;
            this._Importance = 1;
        }

        /// <summary>
        /// Метка письма
        /// </summary>
        int _Label;

        public int Label
        {
            get
            {
                return _Label;
            }
            set
            {
                if (_Label != value)
                {
                    this.Dirty = true;
                }
                _Label = value;
            }
        }

        /// <summary>
        /// Важность письма
        /// </summary>
        int _Importance;

        public int Importance
        {
            get
            {
                return _Importance;
            }
            set
            {
                if (_Importance != value)
                {
                    this.Dirty = true;
                }
                _Importance = value;
            }
        }

        /// <summary>
        /// Запросить подтверждение о доставки
        /// </summary>
        bool _DeliveryReportRequested;

        public bool DeliveryReportRequested
        {
            get
            {
                return _DeliveryReportRequested;
            }
            set
            {
                if (_DeliveryReportRequested != value)
                {
                    this.Dirty = true;
                }
                _DeliveryReportRequested = value;
            }
        }

        /// <summary>
        /// Запросить подтверждение о прочтении
        /// </summary>
        bool _ReadReportRequested;

        public bool ReadReportRequested
        {
            get
            {
                return _ReadReportRequested;
            }
            set
            {
                if (_ReadReportRequested != value)
                {
                    this.Dirty = true;
                }
                _ReadReportRequested = value;
            }
        }

        Font _BodyFont;

        /// <summary>
        /// Excluded from XML, because SerializeBodyFont carries this value as a string.
        /// </summary>
        [XmlIgnore]
        public Font BodyFont
        {
            get
            {
                return _BodyFont;
            }
            set
            {
                if (_BodyFont != value)
                {
                    this.Dirty = true;
                }
                _BodyFont = value;
            }
        }

        bool _DefaultSign;

        public bool DefaultSign
        {
            get
            {
                return _DefaultSign;
            }
            set
            {
                if (_DefaultSign != value)
                {
                    this.Dirty = true;
                }
                _DefaultSign = value;
            }
        }

        bool _DefaultEncrypt;

        public bool DefaultEncrypt
        {
            get
            {
                return _DefaultEncrypt;
            }
            set
            {
                if (_DefaultEncrypt != value)
                {
                    this.Dirty = true;
                }
                _DefaultEncrypt = value;
            }
        }

        /// <summary>
        /// The element keeps the name BodyFont in the XML. The getter yields null when the font is
        /// null or cannot be converted. The setter goes through BodyFont, so a value parsed during
        /// deserialization raises Dirty until LoadFromStream clears it, and a string that cannot be
        /// parsed leaves BodyFont null.
        /// </summary>
        [XmlElement("BodyFont")]
        public String SerializeBodyFont
        {
            get
            {
                return FontXmlConverter.ConvertToString(BodyFont);
            }
            set
            {
                BodyFont = FontXmlConverter.ConvertToFont(value);
            }
        }

        BodyType _BodyType;
        public BodyType BodyType
        {
            get
            {
                return _BodyType;
            }
            set
            {
                if (_BodyType != value)
                {
                    this.Dirty = true;
                }
                _BodyType = value;
            }
        }

        bool _ShowFromControl;

        public bool ShowFromControl
        {
            get
            {
                return _ShowFromControl;
            }
            set
            {
                if (_ShowFromControl != value)
                {
                    this.Dirty = true;
                }
                _ShowFromControl = value;
            }
        }

        bool _ShowBCopyControl;

        public bool ShowBCopyControl
        {
            get
            {
                return _ShowBCopyControl;
            }
            set
            {
                if (_ShowBCopyControl != value)
                {
                    this.Dirty = true;
                }
                _ShowBCopyControl = value;
            }
        }

        private SendReadNonReadReports _SendReadNonReadReports;
        /// <summary>
        /// Uses the usual compare-then-assign pattern for the enum value.
        /// </summary>
        public SendReadNonReadReports SendReadNonReadReports
        {
            get
            {
                return _SendReadNonReadReports;
            }
            set
            {
                if (_SendReadNonReadReports != value)
                {
                    this.Dirty = true;
                }
                _SendReadNonReadReports = value;
            }
        }

        /// <summary>
        /// Deserialize throws InvalidOperationException on malformed XML. The Dirty reset works
        /// only because the protected setter is reachable from inside this class.
        /// </summary>
        public static MailSettings LoadFromStream(Stream stream)
        {
            MailSettings result = (MailSettings)_XmlSerializer.Deserialize(stream);
            // Without this reset, every property the serializer set would leave the result looking
            // unsaved.
            result.Dirty = false;

            return result;
        }

        /// <summary>
        /// value must not be null. If Serialize throws, ResetDirty is never reached, so the object
        /// stays Dirty.
        /// </summary>
        public static void SaveToStream(MailSettings value, Stream stream)
        {
            _XmlSerializer.Serialize(stream, value);
            value.ResetDirty();
        }
    }
    /// <summary>
    /// Класс для сериализации объектов Font 
    /// </summary>
    public static class FontXmlConverter
    {
        /// <summary>
        /// Converts through the Font type converter from TypeDescriptor. A null font and any
        /// conversion exception both give null, so callers cannot tell the two cases apart.
        /// </summary>
        public static String ConvertToString(Font font)
        {
            try
            {
                return font != null ? TypeDescriptor.GetConverter(typeof(Font)).ConvertToString(font) : null;
            }
            catch { }

            return null;
        }

        /// <summary>
        /// Parses text that was written by ConvertToString. Any exception is swallowed and null is
        /// returned, so a corrupt string silently clears the font.
        /// </summary>
        public static Font ConvertToFont(String fontString)
        {
            try
            {
                return (Font)TypeDescriptor.GetConverter(typeof(Font)).ConvertFromString(fontString);
            }
            catch { }

            return null;
        }
    }       
}
