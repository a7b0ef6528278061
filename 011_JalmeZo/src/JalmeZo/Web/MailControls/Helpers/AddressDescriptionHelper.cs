/*
 * Builds two forms of a sender-address choice list from address descriptions grouped by owning
 * user: a JavaScript array literal of menu items whose click handlers call setFromAddresses, and a
 * dictionary that maps display text to JSON object text, with divider entries between users. Both
 * methods read the first element's UserOID before looping, so callers must pass at least one
 * element, and an empty array throws IndexOutOfRangeException. Each field placed inside a quoted
 * script or JSON string goes through HttpUtility.JavaScriptStringEncode.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Messaging;


namespace JalmeZo.Web.MailControls.Helpers
{
    public class AddressDescriptionHelper
    {
        public static string AddressDescriptionMenuList(AddressDescription3[] addressDescriptionFromAddresses)
        {
            // Separator tracking starts at the first entry's user, so no separator comes before
            // the first group.
            OID currentUserOID = addressDescriptionFromAddresses[0].UserOID;
            StringBuilder menuItems = new StringBuilder();
            menuItems.Append("[");
            for(int i = 0; i < addressDescriptionFromAddresses.Length; i++)
            {
                if(i != 0)
                {
                    menuItems.Append(",");
                }
                AddressDescription3 addressDescriptionFromAddress = addressDescriptionFromAddresses[i];
                // A '-' caption separator is added whenever the user differs from the previous
                // group's user; for users A, A, B, A it appears before B and again before the last
                // A.
                if(!(currentUserOID.IsEquals(addressDescriptionFromAddress.UserOID)))
                {
                    menuItems.Append("{caption : '-'}, ");
                    currentUserOID = addressDescriptionFromAddress.UserOID;
                }
                string extAddress = addressDescriptionFromAddress.Name + " (" + addressDescriptionFromAddress.Address + ")";
                // The six setFromAddresses arguments are the "Name (Address)" text, the name, type
                // and address, the address object OID and the user OID, each encoded for a
                // single-quoted script string.
                string clickText = string.Format("setFromAddresses('{0}', '{1}', '{2}', '{3}', '{4}', '{5}');", HttpUtility.JavaScriptStringEncode(extAddress),
                    HttpUtility.JavaScriptStringEncode(addressDescriptionFromAddress.Name), HttpUtility.JavaScriptStringEncode(addressDescriptionFromAddress.Type), 
                    HttpUtility.JavaScriptStringEncode(addressDescriptionFromAddress.Address), HttpUtility.JavaScriptStringEncode(addressDescriptionFromAddress.ObjectOID.ToStringRepresentation()),
                    HttpUtility.JavaScriptStringEncode(addressDescriptionFromAddress.UserOID.ToStringRepresentation()));

                // The caption is ToString with '<' turned into " (" and '>' into ')', so "Ann
                // <a@x>" becomes "Ann  (a@x)" with two spaces.
                menuItems.Append("{ caption :'" + HttpUtility.JavaScriptStringEncode(addressDescriptionFromAddress.ToString().Replace("<", " (").Replace('>', ')')) + "', click : function() { " + clickText +  "} }");
            }
            // After the address items, a closing separator and an item that calls
            // chooseAlternativeAddress are always appended.
            menuItems.Append(",");
            menuItems.Append("{ caption :'-' }");
            menuItems.Append(",");

            // alternative
            menuItems.Append("{ caption :'" + Views.Resource.OtherMail + "', click : function() { chooseAlternativeAddress() } }");

            menuItems.Append("]");
            return menuItems.ToString();
        }

        public static Dictionary<string, string> AddressDescriptionMenuListToDictionary(AddressDescription3[] addressDescriptionFromAddresses)
        {
            Dictionary<string, string> items = new Dictionary<string, string>();
            // A divider is added only for a user who differs from both the first user and the last
            // divider's user. For users A, B, A, C, dividers appear at index 1 and 3; the return
            // to A adds none and leaves the tracked user at B.
            OID firstUserOID = addressDescriptionFromAddresses[0].UserOID;
            OID currentUserOIDInLoop = firstUserOID;
            for (int i = 0; i < addressDescriptionFromAddresses.Length; i++)
            {
                AddressDescription3 addressDescriptionFromAddress = addressDescriptionFromAddresses[i];
                if (!(firstUserOID.IsEquals(addressDescriptionFromAddress.UserOID)) && !(addressDescriptionFromAddress.UserOID.IsEquals(currentUserOIDInLoop)))
                {
                    // The loop index keeps each divider key distinct.
                    items.Add("divider" + i.ToString(), "divider");
                    currentUserOIDInLoop = addressDescriptionFromAddress.UserOID;
                }
                string extAddress = addressDescriptionFromAddress.Name + " (" + addressDescriptionFromAddress.Address + ")";
                string item = string.Format("\"displayName\":\"{0}\", \"name\":\"{1}\", \"type\":\"{2}\", \"address\":\"{3}\", \"addressOIDText\":\"{4}\", \"userOIDText\":\"{5}\"",
                    HttpUtility.JavaScriptStringEncode(extAddress), HttpUtility.JavaScriptStringEncode(addressDescriptionFromAddress.Name), HttpUtility.JavaScriptStringEncode(addressDescriptionFromAddress.Type),
                    HttpUtility.JavaScriptStringEncode(addressDescriptionFromAddress.Address), HttpUtility.JavaScriptStringEncode(addressDescriptionFromAddress.ObjectOID.ToStringRepresentation()),
                    HttpUtility.JavaScriptStringEncode(addressDescriptionFromAddress.UserOID.ToStringRepresentation()));
                item = "{" + item + "}";
                // Keys are the parenthesised display text, so two entries with the same text make
                // Dictionary.Add throw ArgumentException.
                items.Add(addressDescriptionFromAddress.ToString().Replace("<", " (").Replace('>', ')'), item);
            }

            return items;
        }
    }
}
