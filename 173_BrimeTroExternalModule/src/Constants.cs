/*
 * Shared constants: acknowledgement kinds as distinct bit values after zero, the XML channel
 * identifier and its standard name, and the module name.
 */
namespace BrimeTro.ExternalModule
{
    public enum AcknowledgementTypes
    {
        Unspecified = 0,
        Delivery = 1,
        Acceptance = 2,
        Rejection = 4,
        Registration = 8
    }

    public static class Constants
    {
        public const string OBTELIX_XML = "OBTELIX_XML";
        public const string OBTELIX_XML_STANDART = "MOREQ";
    }

    public static class ExternalModule
    {
        public const string Name = "BrimeTro";
    }
}
