/*
 * Collects fixed OIDs for lookup dictionaries and, under each dictionary's Records class, for
 * individual entries, so an entry is reached as Dictionaries.X.Records.Y. Every value is built by
 * OID.FromString during initialization of the static class that declares it. Nested classes are
 * separate types, so touching one does not initialize its siblings or its own Records class.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.Oblero.Schema
{
    public class Dictionaries
    {
        /// <summary>
        /// The call to base() runs object's constructor, which the compiler would call anyway; the
        /// instance holds no fields.
        /// </summary>
        public Dictionaries() : base()
        {
        }


        public static class ServiceType
        {
            /// <summary>
            /// If OID.FromString throws on this string, ServiceType fails to initialize, and each
            /// later access raises TypeInitializationException.
            /// </summary>
            public static DS.OID DictionaryOID = OID.FromString("00000000C75960855EC440F5A7023030433B48CC");

            /// <summary>
            /// Holds this dictionary's two entry OIDs; reading ServiceType.DictionaryOID does not
            /// initialize these fields, because Records is its own type.
            /// </summary>
            public static class Records
            {
                public static DS.OID UnServOID = OID.FromString("00000000C6C8FD9501934BDB9C80B8A30896FEB5");

                public static DS.OID FreePriceOID = OID.FromString("00000000DA7B456EC53948C8A0F59E74923A5B0F");

            }
        }

        public static class Group
        {
            public static DS.OID DictionaryOID = OID.FromString("00000000A56A76822AAC4206AAD6D54A06007419");
            public static class Records
            {
                public static DS.OID AOID = OID.FromString("00000000CDB8F2DD489045E6B2D59DF0328CD6B2");

                public static DS.OID BOID = OID.FromString("000000002DAE9003493A4DFCB047277E2A4BAA80");

            }
        }

        public static class VoltageClass
        {
            public static DS.OID DictionaryOID = OID.FromString("000000006C81AE88301A495A9C75025541B77130");

            public static class Records
            {
                public static DS.OID FirstOID = OID.FromString("00000000BAE23253365A41F986A0343A764DED28");

                public static DS.OID SecondOID = OID.FromString("000000001FAF2E6E40854DB28585E35851FD97C0");

            }
        }

        public static class ConsumerCalculation
        {
            public static DS.OID DictionaryOID = OID.FromString("00000000515166D7741F4A4CBBA82AA93E365C75");

            public static class Records
            {
                public static DS.OID BasedDataOperatorOID = OID.FromString("000000006ED9107411C8436185AE03FB9662761E");

                public static DS.OID PlannedValueOID = OID.FromString("00000000D32367E9AA2D4B54939CC02EFA3FFECD");
            }
        }

        /// <summary>
        /// Unlike the other dictionaries here, this one has no Records class, so only the
        /// dictionary itself is addressable by a constant.
        /// </summary>
        public static class CommercialOffer
        {
            public static DS.OID DictionaryOID = OID.FromString("000000006C349CC84AB4489C95DA34DCDB506BC1");
        }

        public static class PublicationStatusInOnlineDocuments
        {
            public static DS.OID DictionaryOID = OID.FromString("000000006B20555FDFDB49039ACB061FA0FF70FC");

            /// <summary>
            /// Four entries, the most of any dictionary in this class.
            /// </summary>
            public static class Records
            {
                public static DS.OID SendingErrorOID = OID.FromString("00000000587A007EC68C4237B49270D8065714B6");

                public static DS.OID SentToCorrespondentForSignatureOID = OID.FromString("0000000074C8C8F47E884B67B9D4640843ABE056");

                public static DS.OID CanceledByCorrespondentOID = OID.FromString("000000005263E9C83D364750B6C03409B614C141");

                public static DS.OID SignedByCorrespondentOID = OID.FromString("000000002D80B7273E0B4B23A5E06933DCDD92F9");
            }
        }
    }

}
