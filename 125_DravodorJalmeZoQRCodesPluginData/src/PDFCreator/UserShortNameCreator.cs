/*
 * Shortens a signer's display name for the caption under a signature QR tile. A name containing a
 * dot is returned unchanged. A name containing one of the listed legal-form keywords becomes an
 * abbreviation prefix followed by the name with those keywords removed. Any other name of two or
 * more space-separated parts becomes its first part followed by dot-joined initials of the rest.
 * Keyword matching ignores case.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.PDFCreator
{
    public class UserShortNameCreator : IUserShortNameCreator
    {
        const string _TOV = "товариство";
        const string _JOINT_STOCK_COMPANY = "акціонерне";
        const string _PRIV = "приватне";
        const string _PUBLIC = "публічне";
        const string _PIDPR = "підприємство";
        const string _PIDPR_WITH = "підприємство з";
        const string _GOV = "державне";
        const string _KOMMUN = "комунальне";
        const string _FOREIGN = "іноземне";
        const string _FOREIGN_REL = "іноземними";
        const string _FOREIGN_INVEST = "інвестиціями";
        const string _RESTRICTED = "обмеженою";
        const string _RESPONSE = "відповідальністю";
        const string _TOV_WITH = "товариство з";
        const string _FORM_PRIV_AT = "ПрАТ";
        const string _FORM_PUB_AT = "ПАТ";
        const string _FORM_AT = "АТ";
        const string _FORM_TOV = "ТОВ";
        const string _FORM_PIDPR_GOV = "ДП";
        const string _FORM_PIDPR_KOMMUN = "КП";
        const string _FORM_PIDPR_FOREIGN_INVEST = "ПІІ";
        const string _FORM_PIDPR_FOREIGN = "ІП";

        public UserShortNameCreator()
        {
        }

        public string GetShortDisplayName(string userFullName)
        {
            // userFullName must not be null, because calling Contains on null throws
            // NullReferenceException.
            if (userFullName.Contains("."))
            {
                return userFullName;
            }
            string shortForm;
            if (_TryDetectOrgForm(userFullName, out shortForm))
            {
                return shortForm;
            }

            // Splits on single spaces only, and skips the empty entries that repeated spaces
            // produce. For example, "Aaa Bbb Ccc" gives "Aaa B.C", with no dot after the last
            // initial; a one-word name comes back as it is.
            string[] arr = userFullName.Split(' ');
            if (arr.Length >= 2)
            {
                string lastName = arr[0];
                List<string> nameParts = new List<string>();
                for (int i = 1; i < arr.Length; i++)
                {
                    if (arr[i].Length == 0)
                    {
                        continue;
                    }
                    char part = arr[i][0];
                    nameParts.Add(string.Format("{0}", part));
                }
                string parts = string.Join(".", nameParts);
                return string.Format("{0} {1}", lastName, parts);
            }
            return userFullName;
        }

        /// <summary>
        /// Removes only the first case-insensitive occurrence of each word, in argument order, and
        /// then trims the ends. Spaces left between the remaining words are not collapsed.
        /// </summary>
        private string _RemoveKeyWords(string source, params string[] words)
        {
            foreach (string w in words)
            {
                int index = source.IndexOf(w, StringComparison.OrdinalIgnoreCase);
                if (index >= 0)
                {
                    source = source.Remove(index, w.Length);
                }
            }
            return source.Trim();
        }

        private bool _TryDetectOrgForm(string fullName, out string shortForm)
        {
            shortForm = null;
            // Detection runs on the lowercased copy, but the keywords are removed from the
            // original fullName, so the rest of the name keeps its case.
            string low = fullName.ToLower();
            // Every name containing _TOV returns true from this block, falling back to the ТОВ
            // prefix. The private and public checks come before the plain joint-stock check, so
            // the more specific prefix wins.
            if (low.Contains(_TOV))
            {
                if (low.Contains(_PRIV) && low.Contains(_JOINT_STOCK_COMPANY))
                {
                    string cleanName = _RemoveKeyWords(fullName, _TOV, _PRIV, _JOINT_STOCK_COMPANY);
                    shortForm = "ПрАТ " + cleanName;
                    return true;
                }
                if (low.Contains(_PUBLIC) && low.Contains(_JOINT_STOCK_COMPANY))
                {
                    string cleanName = _RemoveKeyWords(fullName, _TOV, _PUBLIC, _JOINT_STOCK_COMPANY);
                    shortForm = "ПАТ " + cleanName;
                    return true;
                }
                if (low.Contains(_JOINT_STOCK_COMPANY))
                {
                    string cleanName = _RemoveKeyWords(fullName, _TOV, _JOINT_STOCK_COMPANY);
                    shortForm = "АТ " + cleanName;
                    return true;
                }
                else
                {
                    // _TOV_WITH is removed before _TOV, because removing _TOV first would leave
                    // the preposition behind and the two-word phrase would no longer match.
                    string cleanName = _RemoveKeyWords(fullName, _TOV_WITH, _TOV, _RESTRICTED, _RESPONSE);
                    shortForm = "ТОВ " + cleanName;
                    return true;
                }
            }
            // A name with _PIDPR but none of the qualifying keywords falls through to false, and
            // GetShortDisplayName then shortens it as a person's name.
            if (low.Contains(_PIDPR))
            {
                if (low.Contains(_GOV))
                {
                    string cleanName = _RemoveKeyWords(fullName, _PIDPR, _GOV);
                    shortForm = "ДП " + cleanName;
                    return true;
                }
                if (low.Contains(_KOMMUN))
                {
                    string cleanName = _RemoveKeyWords(fullName, _PIDPR, _KOMMUN);
                    shortForm = "КП " + cleanName;
                    return true;
                }
                else if (low.Contains(_FOREIGN_INVEST))
                {
                    string cleanName = _RemoveKeyWords(fullName, _PIDPR_WITH, _FOREIGN_REL, _FOREIGN_INVEST, _PIDPR);
                    shortForm = "ПІІ " + cleanName;
                    return true;
                }
                else if (low.Contains(_FOREIGN))
                {
                    string cleanName = _RemoveKeyWords(fullName, _PIDPR, _FOREIGN);
                    shortForm = "ІП " + cleanName;
                    return true;
                }
            }
            return false;
        }
    }
}
