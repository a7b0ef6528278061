/*
 * Keeps an ordered list of date corrections, each made of a source tag, destination tag, time span
 * and route event, and converts it to and from an array of strings. Serialize writes one
 * space-separated four-part line per entry in list order. Deserialize parses such lines, silently
 * drops any that are malformed or carry a negative span, and appends the rest through AddValue.
 * Enumeration walks the same list in insertion order.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Dravodor.JalmeZo.ApplicationServer.Converters;

using Dravodor.JalmeZo.ExternalModules.EDMS.Routes;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using String = System.String;


namespace Dravodor.JalmeZo.ExternalModules.EDMS.Routes
{
    public class DateTimeCorrectionInfoHolder : System.Collections.Generic.IEnumerable<DateTimeCorrectionDescriptor>
    {
        public DateTimeCorrectionInfoHolder() { }

        /// <summary>
        /// Сериализация множества DateTimeCorrectionDescription в множество строк
        /// </summary>
        public string[] Serialize()
        {
            // TimeSpan.ToString uses the constant format, so 2 days 3 hours becomes "2.03:00:00",
            // which TimeSpan.Parse reads back. Context is written by its enum name when the value
            // is defined.
            List<string> res = new List<string>();
            for (int i = 0; i < this._DestTagsToInfo.Count; i++)
                res.Add(String.Format("{0} {1} {2} {3}",
                    PropertyTag.ToString(this._DestTagsToInfo[i].SrcTag),
                    PropertyTag.ToString(this._DestTagsToInfo[i].DstTag),
                    this._DestTagsToInfo[i].TimeSpan.ToString(),
                    this._DestTagsToInfo[i].Context.ToString()));
            return res.ToArray();
        }

        /// <summary>
        /// Десериализация множества DateTimeCorrectionDescription из множества строк
        /// </summary>
        public void Deserialize(string[] data)
        {
            // Existing entries are kept, so calling Deserialize twice with the same data doubles
            // the list.
            if (data == null || data.Length == 0)
                return;
            for (int i = 0; i < data.Length; i++)
            {
                if (!String.IsNullOrEmpty(data[i]))
                {
                    // Splitting on single spaces means a double space creates an empty part and a
                    // fifth element, so that line fails the length check and is dropped.
                    string[] strArray = data[i].Split(' ');
                    if (strArray != null && strArray.Length == 4)
                    {
                        string strSrcTag = strArray[0].Trim();
                        string strDstTag = strArray[1].Trim();
                        string strTimeSpan = strArray[2].Trim();
                        string strContext = strArray[3].Trim();
                        // Context is not checked here: empty or unknown text makes Enum.Parse
                        // throw, and the catch drops the line. Numeric text is accepted even when
                        // it matches no defined member.
                        if (!String.IsNullOrEmpty(strSrcTag) &&
                            !String.IsNullOrEmpty(strDstTag) &&
                            !String.IsNullOrEmpty(strTimeSpan))
                        {
                            DateTimeCorrectionDescriptor infoHolder = new DateTimeCorrectionDescriptor();
                            try
                            {
                                infoHolder.SrcTag = PropertyTag.FromString(strSrcTag);
                                infoHolder.DstTag = PropertyTag.FromString(strDstTag);
                                infoHolder.TimeSpan = TimeSpan.Parse(strTimeSpan);
                                infoHolder.Context = (RouteManagerEventType)Enum.Parse(typeof(RouteManagerEventType), strContext);
                                // A zero span is kept; only spans below zero, such as "-01:00:00",
                                // are dropped.
                                if (infoHolder.TimeSpan.Ticks < 0)
                                    continue;
                            }
                            catch
                            { continue; }
                            this.AddValue(infoHolder);
                        }
                    }
                }
            }
        }

        #region IEnumerable<DateTimeCorrectionDescriptor> Members

        public System.Collections.Generic.IEnumerator<DateTimeCorrectionDescriptor> GetEnumerator()
        {
            // The cast boxes List's struct enumerator. Changing the list while enumerating throws
            // InvalidOperationException, just as with List itself.
            return (IEnumerator<DateTimeCorrectionDescriptor>)this._DestTagsToInfo.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return this._DestTagsToInfo.GetEnumerator();
        }

        #endregion

        /// <summary>
        /// No checks are made: null and duplicate entries are appended as given, and a null entry
        /// makes Serialize throw NullReferenceException.
        /// </summary>
        public void AddValue(DateTimeCorrectionDescriptor value)
        {
            this._DestTagsToInfo.Add(value);
        }

        private List<DateTimeCorrectionDescriptor> _DestTagsToInfo = new List<DateTimeCorrectionDescriptor>();
    }

    /// <summary>
    /// Plain data for one correction. Serialize writes its four properties in declaration order,
    /// and Deserialize reads them back in the same order.
    /// </summary>
    [Serializable]
    public class DateTimeCorrectionDescriptor
    {
        public DS.TPropertyTag SrcTag
        {
            get; set;
        }
        public DS.TPropertyTag DstTag
        {
            get; set;
        }
        public TimeSpan TimeSpan
        {
            get; set;
        }
        public RouteManagerEventType Context
        {
            get; set;
        }

    }


}
