/*
 * Keys for the extra-parameters dictionary of ShowSettingsEx; the values run contiguously from 0
 * to 17.
 */
namespace Dravodor.JalmeZo.Messaging.CryptoPlugin
{
    public enum ShowSettingsParamNames
    {
        EMAIL = 0,
        EDRPOU = 1,
        DRFO = 2,
        DISPLAY_NAME = 3,
        SURNAME = 4,
        INITIALS = 5,
        COUNTRY = 6,
        PROVINCE = 7,
        CITY = 8,
        POSTAL_CODE = 9,
        POSTAL_ADDRESS = 10,
        ADDRESS_STREET = 11,
        ORGANIZATION = 12,
        DEPARTMENT = 13,
        FAX = 14,
        TELEPHONE = 15,
        WEB_PAGE = 16,
        POSITION = 17
    }
}
