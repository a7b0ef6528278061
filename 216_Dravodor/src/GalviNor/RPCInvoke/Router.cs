/*
 * Gathers the router's shared definitions: AccountKeys supplies the "#"-prefixed key strings that
 * name account fields, RouteModifier and RouteLevel name route kinds and request levels, and a
 * static connection field starts as null.
 */
namespace Dravodor.GalviNor.RPCInvoke
{
    public partial class Router
    {

        public class AccountKeys
        {
            public static string KeepInAddressBook = "#KEEPINADDRBOOK";
            public static string Address = "#ABSADDRESS";
            public static string FullName = "#FULLNAME";
            public static string Comment = "#COMMENT";
            public static string Phone = "#PHONE";
            public static string FirstName = "#SurName";
            public static string SurName = "#FirstName";
            public static string Country = "#Country";
            public static string Region = "#Region";
            public static string City = "#City";
            public static string Job = "#Job";
            public static string Organiztion = "#Organization";
            public static string Department = "#Departament";
            public static string Room = "#Room";
            public static string PostIndex = "#PostIndex";
            public static string PostAddress = "#PostAddress";
            public static string Helper = "#Helper";
            public static string UserID = "#USERID";
            public static string Serial = "#Serial";
            public static string ObtelixID = "#NBUID";
            public static string Street = "#STREET";
            public static string DepartmentLocationString = "#DEPARTMENTLOCATIONSTRING";
        }

        /// <summary>
        /// Members take implicit values 0, 1 and 2 in declaration order.
        /// </summary>
        public enum RouteModifier
        {
            Direction,
            Abonent,
            Redirection
        }

        /// <summary>
        /// C through PN take implicit values 0 to 5, while the request kinds are pinned to 111,
        /// 112, 113 and 115, so no member has the value 114.
        /// </summary>
        public enum RouteLevel
        {
            C,
            ADMD,
            PRMD,
            ORG,
            OU,
            PN,
            GetAbonentsSection = 111,
            GetAllRouterList = 112,
            GetDirection = 113,
            GetAbonentFields = 115
        }

        /// <summary>
        /// Static, so a single field is shared by every use of Router; it is a separate field from
        /// QueueManager's connection field.
        /// </summary>
        static RPCConnection _RPCConnection = null;

    }
}
