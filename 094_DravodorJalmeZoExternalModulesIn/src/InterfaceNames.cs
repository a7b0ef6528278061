/*
 * Holds the string identifiers under which transport interfaces are named: one outer constant and
 * one constant per nested class, reached as InterfaceNames.SecuritySupplier.InterfaceName and so
 * on. Every value is const, so it is copied into calling assemblies at compile time, and changing
 * one here needs those callers rebuilt.
 */
namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport
{
    public class InterfaceNames
    {
        /// <summary>
        /// Inside each nested class the unqualified name InterfaceName means that class's own
        /// constant, not this one.
        /// </summary>
        public const string InterfaceName = "Dravodor.JalmeZo.InternetMail.TransportSupplier";

        public class SecuritySupplier
        {
            /// <summary>
            /// Поставщик интерфейса для взаимодействия с защищенными соединениями
            /// </summary>
            public const string InterfaceName = "Dravodor.JalmeZo.InternetMail.Transport.SecuritySupplier";
        }

        public class AutodetectSmtpPop3BoxSettingsSupplier
        {
            public const string InterfaceName = "Dravodor.JalmeZo.InternetMail.Transport.AutodetectSmtpPop3BoxSettingsSupplier";
        }

        /// <summary>
        /// From here on the values carry the ExternalModules segment that the three values above
        /// lack; consumers match on the exact string.
        /// </summary>
        public class ChannelsSupplier
        {
            public const string InterfaceName = "Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.ChannelsSupplier";
        }

        public class InternetMailTransportSupplier
        {
            /// <summary>
            /// Поставщик интерфейса для взаимодействия с сообщениями
            /// </summary>
            public const string InterfaceName = "Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.InternetMailTransportSupplier";
        }

        public class UsersAddressesManager
        {
            /// <summary>
            /// Поставщик интерфейса IUsersAddressesManager
            /// </summary>
            public const string InterfaceName = "Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.IUsersAddressesManager";
        }
    }
}
