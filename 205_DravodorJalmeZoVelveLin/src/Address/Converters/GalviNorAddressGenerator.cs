/*
 * Joins the six levels into "C:value/ADMD:value/..." in fixed order. It stops at the first null or
 * empty level, so every later level is dropped even if set; ("UA", "X", "", "O", "U", "N") gives
 * "C:UA/ADMD:X". Values are inserted as given, without checks.
 */
namespace Dravodor.JalmeZo.VelveLin.Address.Converters
{
 using System;
    public class GalviNorAddressGenerator
    {
        public static string GeneratorAddressString(string addressC,
                                                    string addressADMD,
                                                    string addressPRMD,
                                                    string addressORG,
                                                    string addressOU,
                                                    string addressPN)
        {
            var retVal = String.Empty;
            // An empty C yields an empty string whatever the other levels hold.
            if (String.IsNullOrEmpty(addressC))
                return retVal;

            retVal += "C:" + addressC;

            if (String.IsNullOrEmpty(addressADMD))
                return retVal;
            retVal += @"/ADMD:" + addressADMD;

            if (String.IsNullOrEmpty(addressPRMD))
                return retVal;
            retVal += @"/PRMD:" + addressPRMD;

            if (String.IsNullOrEmpty(addressORG))
                return retVal;
            retVal += @"/ORG:" + addressORG;

            if (String.IsNullOrEmpty(addressOU))
                return retVal;
            retVal += @"/OU:" + addressOU;

            if (String.IsNullOrEmpty(addressPN))
                return retVal;
            retVal += @"/PN:" + addressPN;

            return retVal;
        }
    }
}
