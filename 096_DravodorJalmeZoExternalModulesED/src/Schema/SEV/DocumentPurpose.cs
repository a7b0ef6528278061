/*
 * Maps an integer purpose code to the OID of its purpose record. The code is an index into a
 * static array whose order matches the numeric suffix in each field name, so code 3 yields
 * PurposeFor_Execution_3_ID.
 */
using System;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV
{

	public static class DocumentPurpose
	{
		public static DS.OID GetPurposeRecordIDByCode (int purposeCode)
		{
			// Valid codes run from 0 to 6. A negative code, or 7 and above, throws
			// ArgumentException rather than IndexOutOfRangeException.
			if (purposeCode < 0 || purposeCode >= PURPOSE_ARRAY_BY_CODE.Length)
				throw new ArgumentException (String.Format ("purposeCode {0} unsupported", purposeCode), "purposeCode");
			return PURPOSE_ARRAY_BY_CODE[purposeCode];
		}

		public static readonly DS.OID DictionaryID = Converters.OID.FromString ("000000007824E473C7074BEFA419FE95B768F0B4");

		public static readonly DS.OID PurposeInformation_0_ID = Converters.OID.FromString ("0000000015084918C27D43B1BF6BDAA5C1B478BE"); // Информировать
		public static readonly DS.OID PurposeForApproval_1_ID = Converters.OID.FromString ("00000000F17E91C393CB4CF19CA41F48A69B1E1D");
		public static readonly DS.OID PurposeFor_Summarize_2_ID = Converters.OID.FromString ("00000000C69DA639DEA64384BCCB27E7FF51D22A");
		public static readonly DS.OID PurposeFor_Execution_3_ID = Converters.OID.FromString ("00000000961F921E861E4F27A50E4B86CAD09FAD");
		public static readonly DS.OID PurposeReporting_4_ID = Converters.OID.FromString ("00000000C1A151C4B6994DFB8B22150CE74BEB47");
		public static readonly DS.OID PurposeForExecutionOnApproval_5_ID = Converters.OID.FromString ("000000007246497AF1DC491FA4AABEE4047EAA78");
		public static readonly DS.OID PurposeForApprovalByTask_6_ID = Converters.OID.FromString ("000000009E927A8FF5114BD0A9F4F848D0581B84");

		/// <summary>
		/// Static initializers run in text order, so this array must stay below the fields it
		/// reads. Moved above them, it would hold nulls.
		/// </summary>
		public static readonly DS.OID[] PURPOSE_ARRAY_BY_CODE = new DS.OID[] {
			PurposeInformation_0_ID,
			PurposeForApproval_1_ID,
			PurposeFor_Summarize_2_ID,
			PurposeFor_Execution_3_ID,
			PurposeReporting_4_ID,
			PurposeForExecutionOnApproval_5_ID,
			PurposeForApprovalByTask_6_ID
		};
	}
}
