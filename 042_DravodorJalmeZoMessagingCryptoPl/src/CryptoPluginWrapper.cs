/*
 * Maps CryptoPluginTypes values to the strings "CanSign", "CanCompress" and "CanEncrypt" and back,
 * using "None" or CryptoPluginTypes.None for anything else.
 */
using System;
using Dravodor.JalmeZo.Messaging.CryptoPlugin.Interfaces;

namespace Dravodor.JalmeZo.Messaging.CryptoPlugin
{
    public class CryptoPluginWrapper
    {
        #region Helpers

        public static string CryptoPluginTypeToStirng(CryptoPluginTypes value)
        {
            switch (value)
            {
                case CryptoPluginTypes.Sign:
                    {
                        return "CanSign";
                    }
                case CryptoPluginTypes.Compress:
                    {
                        return "CanCompress";
                    }
                case CryptoPluginTypes.Encrypt:
                    {
                        return "CanEncrypt";
                    }
                // Combined values such as Sign|Encrypt (0x600) match no case and also give "None".
                default:
                    {
                        return "None";
                    }
            }
        }

        public static CryptoPluginTypes CryptoPluginTypeFromStirng(string value)
        {
            // Comparison is case-sensitive, so "cansign", null or any unknown text returns None.
            if (String.Compare(value, "CanSign") == 0)
            {
                return CryptoPluginTypes.Sign;
            }
            if (String.Compare(value, "CanCompress") == 0)
            {
                return CryptoPluginTypes.Compress;
            }
            if (String.Compare(value, "CanEncrypt") == 0)
            {
                return CryptoPluginTypes.Encrypt;
            }

            return CryptoPluginTypes.None;
        }

        #endregion
    }
}
