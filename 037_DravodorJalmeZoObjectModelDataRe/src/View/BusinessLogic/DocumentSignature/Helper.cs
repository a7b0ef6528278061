/*
 * Builds a display name by inserting an author name and date into a resource format string.
 */
using System;


namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentSignature
{
	class Helper
	{
		public static string GetFormattedDisplayName(string authorName, DateTime date)
		{
			// The date is formatted by the parameterless ToString, so its text follows the current
			// culture.
			return string.Format(Resource.DocumentSignatureInplaceForm_DisplayNameFormat, authorName, date.ToString());
		}
	}
}
