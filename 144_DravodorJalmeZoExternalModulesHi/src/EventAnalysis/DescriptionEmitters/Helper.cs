/*
 * Builds the multi-line body text of event descriptions from lists of deferred display names and
 * values that are paired by index. Each emitted entry is preceded by a newline, so a non-empty
 * result starts with a newline, and an empty names list yields an empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.History.EventAnalysis.DescriptionEmitters {
	class Helper {
		/// <summary>
		/// Wraps each name in double quotes and joins them with ", ", so names A and B give "A",
		/// "B".
		/// </summary>
		public static string ConcatenateObjectAttributeNames(IList<IDefferedStringValue> отображаемыеИменаМодифицированныхАтрибутовОбъекта) {
			StringBuilder strBuilder = new StringBuilder();
            foreach (IDefferedStringValue str in отображаемыеИменаМодифицированныхАтрибутовОбъекта) {
				if (strBuilder.Length != 0) // Если строка не пустая, добавим перед ней разделитель запятую и пробел. Таким образом последняя строка получит разделитель перед собой.
					strBuilder.Append(", ");
				strBuilder.Append('"').Append(str.Value).Append('"');
			}
			return strBuilder.ToString();
		}

		/// <summary>
		/// Is used for events having one list of field values.
		/// </summary>
		public static string ConcatenateObjectAttributeNamesAndOldFieldValues(IList<IDefferedStringValue> отображаемыеИменаМодифицированныхАтрибутовОбъекта, IList<IDefferedStringValue> старыеЗначенияСвойствОбъекта) {
			StringBuilder strBuilder = new StringBuilder();
			// The value list is read with the same index i, so it must hold at least as many
			// entries as the names list.
			for (int i = 0; i < отображаемыеИменаМодифицированныхАтрибутовОбъекта.Count; ++i) {
				IDefferedStringValue idefstrDisplayName = отображаемыеИменаМодифицированныхАтрибутовОбъекта[i];
                DefferedCategoryInformation.AttributeDescriptor attrDescriptor = idefstrDisplayName as DefferedCategoryInformation.AttributeDescriptor;
				// An entry whose name equals this fixed string is skipped entirely and adds no
				// line.
				if (idefstrDisplayName.Value == "0x77980014")
					continue;
				string strOldFieldValue = старыеЗначенияСвойствОбъекта[i].Value;
				strBuilder.Append(Environment.NewLine);
                // For this attachment attribute with a non-blank display name, only that display
                // name is written and the old value is left out.
                if (attrDescriptor != null && attrDescriptor.AttributeTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_DATA_BIN) && !String.IsNullOrWhiteSpace(attrDescriptor.AttributeDisplayName))
                {
                    strBuilder.AppendFormat(Resource.SingleFieldValueFormat, attrDescriptor.AttributeDisplayName);
                }
                else
				if ( !String.IsNullOrWhiteSpace(strOldFieldValue) && attrDescriptor != null && attrDescriptor.AttributeTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(0x50130040u)))
					strBuilder.AppendFormat(Resource.LastReviewTime, strOldFieldValue);
				else
					strBuilder.AppendFormat(Resource.PreviousFieldValueFormat, idefstrDisplayName.Value, strOldFieldValue);
			}
			return strBuilder.ToString();
		}

		/// <summary>
		/// Is used for events having two list of field values.
		/// </summary>
		/// <param name="fieldNames"></param>
		/// <param name="oldValues"></param>
		/// <param name="newValues"></param>
		public static string ConcatenateObjectAttributeNamesAndOldNewFieldValues(IList<IDefferedStringValue> fieldNames, IList<IDefferedStringValue> oldValues, IList<IDefferedStringValue> newValues) {
			StringBuilder strBuilder = new StringBuilder();
			for (int i = 0; i < fieldNames.Count; ++i) {
				// Entries whose name matches either fixed string are skipped, and the same index i
				// is read from both value lists.
				if (fieldNames[i].Value == "0x77980014" || fieldNames[i].Value == "0x50138040" )
					continue;
				strBuilder.Append(Environment.NewLine);
				// Null or empty values appear as "Null", so old "" and new "5" are shown as Null
				// and 5.
				strBuilder.AppendFormat(Resource.NewPreviousFieldValueFormat, fieldNames[i].Value, _EmptyStringReplace(oldValues[i].Value), _EmptyStringReplace(newValues[i].Value) );
			}
			return strBuilder.ToString();
		}

		/// <summary>
		/// Only null or empty strings are replaced; whitespace-only strings pass through unchanged.
		/// </summary>
		private static string _EmptyStringReplace(string eventString) {
			if (string.IsNullOrEmpty(eventString))
				return "Null";
			else
				return eventString;
        }
	}
}
