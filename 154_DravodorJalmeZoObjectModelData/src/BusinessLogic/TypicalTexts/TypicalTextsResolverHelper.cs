/*
 * Provides text helpers for expanding typical-text shortcuts in an editor. GetWord finds the word
 * that ends at the caret, FindResolveTextOID looks up the dictionary record whose replace shortcut
 * equals that word, and GetResolveText reads the record's text. ReplaceText then puts that text in
 * place of the word, using the start and length GetWord reported. IsExsitReplaceShortcut runs the
 * same lookup to tell whether a shortcut is already used by another record.
 */
using System.Collections.Generic;
using System.Text;
using DS;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.TypicalTexts
{
    public class TypicalTextsResolverHelper
    {
        public static string GetWord(string text, ref int selectionStart, out int selectionLengh)
        {
            selectionLengh = 0;
            StringBuilder word = new StringBuilder();
            // The scan runs backwards from the character just before selectionStart, so
            // selectionStart must be between 0 and text.Length; at 0 the word is empty and nothing
            // moves. For example, with text "see wor" and selectionStart 7, it reads r, o and w,
            // then stops at the space, giving a length of 3, a selectionStart of 4 and the word
            // "wor".
            for (int i = selectionStart - 1; i >= 0; i--)
            {
                char ch = text[i];
                if (ch == ' ' ||
                    ch == '\n' ||
                    ch == '\r' ||
                    ch == '\t' ||
                    ch == '.')
                    break;

                selectionLengh++;
                word.Insert(0, ch);
            }

            selectionStart -= selectionLengh;

            // Trim can remove whitespace that is not in the stop list, so the returned word may be
            // shorter than selectionLengh, which still counts every scanned character.
            return word.ToString().Trim();
        }

        public static OID FindResolveTextOID(
            IJalmeZoSession session,
            string textToResolve)
        {
            TableRestriction restriction = new TableRestriction();
            restriction.RestrictionType = DS.resContent.ConstVal;
            ContentRestriction contentRestriction = new ContentRestriction();
            contentRestriction.FuzzyLevel = DS.flFullString.ConstVal;
            contentRestriction.PropertyTag = Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema.Text.Attributes.ReplaceShortcut.Tag;
            contentRestriction.PropertyValue.PropertyTag = contentRestriction.PropertyTag;
            contentRestriction.PropertyValue.Value = new DS.PropertyValue();
            contentRestriction.PropertyValue.Value.SetstrVal(textToResolve);
            restriction.Restriction = new object[] { contentRestriction };

            // Records under the texts dictionary are searched through its record-hierarchy
            // attribute, restricted to those whose shortcut equals the given text.
            OID[] result = session.ObjectDataManager.GetChildren(
                new[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema.Objects.TextsDictionary },
                new[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema.TextDictionary.Attributes.TextRecordsHierarchy.Tag },
                restriction,
                true,
                true);
            // Only a unique match resolves; zero matches or several matches return Unspecified.
            if (result != null && result.Length == 1)
                return result[0];

            return OIDConverter.Unspecified;
        }

        public static string GetResolveText(IJalmeZoSession session, OID resolvedTextOID)
        {
            IPropertyValueHolder[][] properties = session.GetObjectsProperties(
                new[] { resolvedTextOID },
                new[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema.Text.Attributes.Text.Tag });
            if (properties == null ||
                properties[0] == null ||
                !properties[0][0].Exists)
                return string.Empty;

            // Line breaks are normalized to CRLF without doubling existing ones: "a\r\nb\nc" first
            // becomes "a\nb\nc" and then "a\r\nb\r\nc".
            return properties[0][0].Property.GetstrVal().Replace("\r\n", "\n").Replace("\n", "\r\n");
        }

        public static string ReplaceText(string text, string value, int position, int length)
        {
            // This throws ArgumentOutOfRangeException if position plus length runs past the text.
            // With GetWord's outputs, replacing position 4, length 3 in "see wor" with "world"
            // gives "see world".
            return text.Remove(position, length).Insert(position, value);
        }

        public static string InsertText(string text, string value, int position)
        {
            return text.Insert(position, value);
        }

        public static bool IsExsitReplaceShortcut(
            IJalmeZoSession session,
            string text,
            OID ignoredObjectOID)
        {
            // Null or empty text never counts as taken, and no query is run for it.
            if (string.IsNullOrEmpty(text))
                return false;

            TableRestriction restriction = new TableRestriction();
            restriction.RestrictionType = DS.resContent.ConstVal;
            ContentRestriction contentRestriction = new ContentRestriction();
            contentRestriction.FuzzyLevel = DS.flFullString.ConstVal;
            contentRestriction.PropertyTag = Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema.Text.Attributes.ReplaceShortcut.Tag;
            contentRestriction.PropertyValue.PropertyTag = contentRestriction.PropertyTag;
            contentRestriction.PropertyValue.Value = new DS.PropertyValue();
            contentRestriction.PropertyValue.Value.SetstrVal(text);
            restriction.Restriction = new object[] { contentRestriction };

            OID[] result = session.ObjectDataManager.GetChildren(
                new[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema.Objects.TextsDictionary },
                new[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema.TextDictionary.Attributes.TextRecordsHierarchy.Tag },
                restriction,
                true,
                true);
            if (result == null || result.Length == 0)
                return false;

            // Several matches always mean the shortcut is taken. A single match means taken unless
            // it is ignoredObjectOID, so the record being checked does not count against itself.
            return ((result.Length != 1) ||
                    (!OIDConverter.Equals(ignoredObjectOID, result[0])));
        }
    }
}
