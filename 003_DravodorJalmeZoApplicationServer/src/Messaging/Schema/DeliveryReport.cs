using Dravodor.JalmeZo.ApplicationServer.Converters;


namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{
    /// <summary>
    /// Schema holder for the delivery report type. It has no instance state and only its nested
    /// Category carries data.
    /// </summary>
    public class DeliveryReport
    {
        /// <summary>
        /// An instance carries nothing; the Category members are static.
        /// </summary>
        public DeliveryReport()
        {

        }


        /// <summary>
        /// Представляет информацию о категории объекта DeliveryReport.
        /// </summary>
        public class Category
        {
            /// <summary>
            /// Создает объект <see cref="Category"/>.
            /// </summary>
            public Category()
            {

            }


            /// <summary>
            /// OID типа объекта, которым является DeliveryReport.
            /// </summary>
            public static readonly DS.OID OID = Converters.OID.FromString("0000000464892BD3F0B6402A890EDA12D07D8F15");


            /// <summary>
            /// Название типа объекта, которым является DeliveryReport.
            /// </summary>
            public static readonly string CategoryName
                = "JalmeZo.System.Messaging.Delivery report";
            /// <summary>
            /// Название типа объекта, которым является DeliveryReport.
            /// </summary>
            public static readonly string Name = CategoryName;
        }
    }
}
