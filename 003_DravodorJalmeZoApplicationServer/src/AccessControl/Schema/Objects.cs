/*
 * Holds the OIDs of fixed objects and groups as static readonly fields that are parsed once, on
 * the first use of the class. A parse failure in any entry makes the type initializer throw, and
 * every field then becomes unreachable.
 */
using OIDHelper = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema
{
	public static class Objects
	{
		//Статический объект
		public readonly static DS.OID ActorsDictionaryOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromFormattedString("00000000 00000002 0000 0000 0000 000000000000");

		//Статический объект
		public readonly static DS.OID AdministratorsGroupOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromFormattedString("00000000 CADBC630 81D6 4738 B9D9 0B3DF455760E");

		//Статический объект
		public readonly static DS.OID AdministratorUserOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromFormattedString("00000000 4B0C102A F310 438C 8E56 2B2F38A14FEF");

        //Статически объект конейнер для информации о сессиях пользователей
        public readonly static DS.OID UserSessionsDictionary = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromFormattedString("00000000 34E658CE 2CDC 4DCE B433 6D488F9B6824");

        //OID-ы статических объектов
        public readonly static DS.OID PublishingEditorGroupOID = OIDHelper.FromString("00000000BC512054DFD740BABD1EEC90BE4311C7");
        /// <summary>
        /// Parsed with FromString from an unbroken string, unlike the space-separated
        /// FromFormattedString entries above.
        /// </summary>
        public readonly static DS.OID SharedFolderEditorGroupOID = OIDHelper.FromString("0000000088CF27C1A0694F039135F89338D47F24");
        public readonly static DS.OID GuestsGroupOID = OIDHelper.FromString("00000000E05484ABF33C454DA45A6500843922EE");
	}
}
