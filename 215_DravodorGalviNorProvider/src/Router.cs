namespace Dravodor.GalviNor.Provider
{
    public static class Router
    {

        public enum RouteLevel : int
        {
            /// <summary>
            /// Members after C take 1 to 5 implicitly, so inserting a member here would renumber
            /// ADMD through PN.
            /// </summary>
            C = 0,
            ADMD,
            PRMD,
            ORG,
            OU,
            PN,

            /// <summary>
            /// These request codes start at 111 so they stay clear of the level values 0 to 5.
            /// </summary>
            GetAbonentsSection = 111,
            GetAllRouterList = 112,     //Выбор списка роутеров 
            GetDirection = 113,         //Выбор из списка маршрутов
            GetAbonentFields = 115,     //Получение полей абонента
        }

        //Типы изменения
        public enum RouteModifier
        {
            /// <summary>
            /// Values are implicit: 0, 1, 2.
            /// </summary>
            Direction = 0,
            Abonent,
            Redirection
        }
    }
}
