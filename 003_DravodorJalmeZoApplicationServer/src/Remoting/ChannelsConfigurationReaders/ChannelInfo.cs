/*
 * Describes one remoting channel: a display name, a port, an OID and free-form "key=value"
 * parameters. Name and port are copied into the same dictionary as the other parameters under the
 * keys "name" and "port". The AdditionalParameters property reads and writes every other key, and
 * ChannelRegProperties exposes the whole dictionary. Equality compares OID, port, name and the
 * dictionary, while the hash uses only name and port.
 */
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Contexts;
using System.Runtime.Remoting.Channels;
using System.Collections.Generic;
using Dravodor.TemplateLibrary;
using System.Xml.Serialization;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using DS;

namespace Dravodor.JalmeZo.ApplicationServer.Remoting.ChannelsConfigurationReaders
{
    /// <summary>
	/// Представляет собой ИНФОРМАЦИЯ о канале
	/// </summary>
	public class ChannelInfo
	{
        /// <summary>
        /// Empty string and -1 are the values reported until the setters run; the dictionary has no
        /// "name" or "port" entry until then.
        /// </summary>
        string _DisplayName = string.Empty;

        int _Port = -1;

        Dictionary<string, string> _ChannelAdditionalParameters = new Dictionary<string, string>();

        DS.OID _ChannelOID;


        /// <summary>
        /// Clears every key except "port" and "name", then adds each entry split at its first '='
        /// and trimmed. Example: "priority = 99" gives key "priority" with value "99", and "a=b=c"
        /// gives key "a" with value "b=c". Entries without '=' or with an empty name are skipped,
        /// and a later duplicate key overwrites an earlier one.
        /// </summary>
        void _ParseAdditionalParameters(string[] additionalParameters)
        {
            // Remove all parameters except "port" and "name"
            foreach (string key in _ChannelAdditionalParameters.GetKeyArray<string, string>())
            {
                // string.Compare is case-sensitive here, so a key such as "Port" is treated as an
                // ordinary extra parameter and is removed.
                if (string.Compare("port", key) != 0 &&
                    string.Compare("name", key) != 0)
                {
                    _ChannelAdditionalParameters.Remove(key);
                }
            }

            // A null array throws here, after the old extra parameters have already been removed.
            if (additionalParameters.Length == 0)
            {
                return;
            }

            for (int i = 0; i < additionalParameters.Length; i++)
            {
                string s = additionalParameters[i];

                int eqPos = s.IndexOf("=");

                if (eqPos != -1)
                {
                    string name = s.Substring(0, eqPos).Trim();
                    string value = s.Substring(eqPos + 1).Trim();

                    if (!string.IsNullOrEmpty(name))
                    {
                        _ChannelAdditionalParameters[name] = value;
                    }


                }

            }

        }

        /// <summary>
        /// Not used by Equals, GetHashCode or ToString, so two channels that differ only in this
        /// flag still compare equal.
        /// </summary>
        public bool LoadedFromAppConfig { get; set; }






        /// <summary>
		/// Отображаемое имя
		/// </summary>
        public string DisplayName 
        { 
            get
            {
                return _DisplayName;
            }
            set
            {
                _DisplayName = value;

                // Mirrors the name into the dictionary so ChannelRegProperties always holds it
                // once this setter has run.
                _ChannelAdditionalParameters["name"] = _DisplayName;
            }
        }

        /// <summary>
        /// Номер порта
        /// </summary>
        public int Port 
        {
            get
            {
                return _Port;
            }
            set
            {
                _Port = value;

                // Stored as text, for example port 8080 is kept as "8080".
                _ChannelAdditionalParameters["port"] = value.ToString();
            }
        }
        /// <summary>
        /// Дополнительные параметры
        /// </summary>
        public string[] AdditionalParameters 
        { 
            get
            {
                // Rebuilds "key=value" strings on every call, leaving out "port" and "name", so
                // the result round-trips through the setter.
                List<string> list = new List<string>();

                foreach (KeyValuePair<string, string> pair in _ChannelAdditionalParameters)
                {
                    if (string.Compare("port", pair.Key) != 0 &&
                        string.Compare("name", pair.Key) != 0)
                    {
                        list.Add(string.Format("{0}={1}", pair.Key, pair.Value));
                    }
                }


                return list.ToArray();
            }
            set
            {
                _ParseAdditionalParameters(value);
            }
        }




		



        /// <summary>
        /// OID
        /// </summary>
        public DS.OID ChannelOID
        {
            get { return _ChannelOID; }
            set { _ChannelOID = value; }
        }

        public Dictionary<string, string> ChannelRegProperties
        {
            get
            {
                // Returns the dictionary itself, not a copy, so changes made through it show up in
                // AdditionalParameters and in Equals.
                return _ChannelAdditionalParameters;
            }

        }

        #region Equals & Ops


        public override bool Equals(object obj)
        {
            ChannelInfo ch = obj as ChannelInfo;

            if (ch == null)
            {
                return false;
            }


            // OIDs are compared only when both are specified, so a channel without an OID can
            // equal one that has an OID, as long as port, name and parameters match.
            if (!ChannelOID.IsEmptyOrUnspecified() && !ch.ChannelOID.IsEmptyOrUnspecified()
                && !ChannelOID.IsEquals(ch.ChannelOID))
            {
                return false;
            }

            if (Port != ch.Port)
            {
                return false;
            }


            if (DisplayName.CompareTo(ch.DisplayName) != 0)
            {
                return false;
            }

            // The full dictionary is compared here, including the "name" and "port" entries.
            if (ChannelRegProperties.IsFullIntersects(ch.ChannelRegProperties) == false)
            {
                return false;
            }

            return true;
        }


        public static bool operator ==(ChannelInfo ch1, ChannelInfo ch2)
        {
            // If both are null, or both are same instance, return true.
            if (System.Object.ReferenceEquals(ch1, ch2))
            {
                // Covers two null references as well as the same instance.
                return true;
            }

            // If one is null, but not both, return false.
            if (((object)ch1 == null) || ((object)ch2 == null))
            {
                // The casts to object stop this check from calling the operator again and
                // recursing.
                return false;
            }

            return ch1.Equals(ch2);

        }

        public static bool operator !=(ChannelInfo ch1, ChannelInfo ch2)
        {
            return !(ch1 == ch2);
        }


        string AdditionalParamToString()
        {
            string[] param = this.AdditionalParameters;
            string addParam = "___";

            for (int i = 0; i < param.Length; i++)
            {
                addParam += " " + param[i] + " ___";
            }

            return addParam;
        }

        public override string ToString()
        {

            // Example: name "tcp", port 8080 and parameters ["a=1"] give "tcp / 8080 / ___ a=1
            // ___"; with no parameters the end is just "___".
            return _DisplayName + " / " + _Port.ToString() + " / " + this.AdditionalParamToString();
        }


        #endregion

        /// <summary>
        /// The hash uses only the name and the port, leaving out the OID and all the extra
        /// parameters; the OID is also skipped by Equals when either
        /// side is unspecified.
        /// </summary>
        public override int GetHashCode()
        {
            return (_DisplayName + " / " + _Port.ToString()).GetHashCode();
        }




        /// <summary>
        /// Возвращает параметры IIOP-канала по умолчанию
        /// </summary>
        /// <returns>Массив строк, детально описывающих имя канала</returns>
        public static string[] GetDefaultIIOPAdditionalParameters()
        {
            // The strings are in the "key=value" form the AdditionalParameters setter parses, so
            // the result can be assigned to it directly.
            return new List<string>
            {
                string.Format("{0}={1}", AdditionPropertiesNames.Ifr, "false"),
                string.Format("{0}={1}", AdditionPropertiesNames.IsBidirChannel, "true"),
                string.Format("{0}={1}", AdditionPropertiesNames.Priority, "99"),
                string.Format("{0}={1}", AdditionPropertiesNames.Type, "Ch.Elca.Iiop.IiopChannel, IIOPChannel, Culture=neutral, PublicKeyToken=b32294fdd37a99e1"),
            }.ToArray();



        }



    }
}
