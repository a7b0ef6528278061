using System;
using System.Collections;
using System.Text;

namespace Dravodor.JalmeZo.ApplicationServer.Converters
{
	/// <summary>
	/// Converts between lists and separator-delimited lines. The separator is static state shared
	/// by every caller.
	/// </summary>
	public class Csv
	{
		private static char[] _arrStateKeys = { '"', ';', '\n', '\r' };
		private static char[] _arrForbidden = { ';', '\r', '\n' };
		[ThreadStatic]
		private static bool _bParsingRecord;

		public static char cSep
		{
			/*  Description:
			 *          Return the seperator character.
			 * */
			get
			{
				return _arrForbidden[0];
			}
			/*  Description:
			 *          Changes the CSV seperator character.
			 *          The new character will be used as seperator character.
			 * 
			 *          This action is reverible. Set the cSep = ';' to reset
			 *          the CSV settings to default.
			 * */
			set
			{
				// Updates both arrays, because the parser's input classes must use the same
				// separator the writer uses.
				_arrStateKeys[1] = _arrForbidden[0] = value;
			}
		}

		private static string CsvValidation(string sField)
		{
			// A field is quoted when it contains the separator or a line break, or starts with a
			// quote; a quote elsewhere leaves the field unquoted.
			if (sField.IndexOfAny(_arrForbidden) != -1 || sField.StartsWith("\""))
			{
				sField = sField.Replace("\"", "\"\"");
				sField = sField.Insert(0, "\"");
				sField = sField.Insert(sField.Length, "\"");
			}
			// Runs after quoting, so a CRLF inside a quoted field is stored as a single LF.
			sField = sField.Replace("\r\n", "\n");		// newline fix

			return sField;
		}
		/*
		 *  Combines the items in the given ArrayList into a single CSV line.
		 * */
		public static string CsvCombine(ArrayList alSource)
		{
			StringBuilder stbRow = new StringBuilder();
			StringBuilder stbSubField = new StringBuilder();
			bool bInsertSeperator = false;
			string sField = string.Empty;

			// foreach all elements in the source.
			foreach (object source in alSource)
			{
				// If the element is a normal string
				if (source.GetType() == typeof(string))
				{
					sField = Csv.CsvValidation(source as string);
				}
				else // or if it is a complex data structure
				{
					ArrayList alSubFields = source as ArrayList;

					// The shared builder is cleared before each field, so nothing carries over
					// from the previous field.
					stbSubField.Remove(0, stbSubField.Length);
					stbSubField.Append("\"");
					for (int i = 0; i < alSubFields.Count; i++)
					{
						stbSubField.Append((alSubFields[i] as string).Replace("\"", "\"\"").Replace("\r\n", "\n"));
						if (i < alSubFields.Count - 1)
						{
							// Sub-fields are joined by CRLF inside one pair of quotes.
							stbSubField.Append("\r\n");
						}
					}
					sField = stbSubField.ToString() + "\"";
				}

				if (bInsertSeperator)
				{
					stbRow.AppendFormat("{0}{1}", _arrForbidden[0], sField);
				}
				else
				{
					bInsertSeperator = true;
					stbRow.Append(sField);
				}
			}

			return stbRow.ToString();
		}

		/// <summary>
		/// State transition table: rows are states and columns are input classes from GetInputID
		/// (quote, separator, LF, CR, other). Column 5 is used for end of input. State 8 is an
		/// error.
		/// </summary>
		private static int[][] aActionDecider = {
			new int[] { 2, 5, 0, 0, 1, 0 },
			new int[] { 1, 5, 0, 5, 1, 0 },
			new int[] { 4, 3, 3, 6, 3, 8 },
			new int[] { 4, 3, 3, 6, 3, 8 },
			new int[] { 3, 5, 0, 5, 6, 0 },
			new int[] { 2, 5, 0, 5, 1, 0 },
			new int[] { 8, 8, 7, 8, 8, 8 },
			new int[] { 4, 3, 3, 8, 3, 8 },
			new int[] { 8, 8, 8, 8, 8, 8 }
		};

		/*  Description:
		 *          Parses the given csv line into an arraylist of columns.
		 *          Each single cell is unwrapped, encapsulation bytes ("") are
		 *          take out and newlines are put in, are they are suppossed to.
		 *          Every line is a single entry in the output fields. If no
		 *          semicolonm is used, and therefore no columns exists, the 
		 *          given line is just inserted the output array in as a single
		 *          entry.
		 * 
		 *  Arguments:
		 *          alParsedCsv     Output.
		 *                          This list contains all parsed rows. Each row
		 *                          is an element in this list.
		 * */
		public static bool CsvParser(string sInput, ref ArrayList alParsedCsv, ref string sErr)
		{
			Boolean bValid = true;

			int iInputLen = 0;
			int iLoop = 0;

			ArrayList alSubField = new ArrayList();
			ArrayList alRecord = new ArrayList();
			StringBuilder stbElem = new StringBuilder(string.Empty);

			iInputLen = sInput.Length;

			int intCurrentState = 0;
			_bParsingRecord = true;
			// Je nach dem, welches Element gefunden wird
			// wird eine spezielle methode ausgeführt.
			for (iLoop = 0; iLoop < iInputLen; iLoop++)
			{
				// Dies ist ein state, nun schaut man in der Aktionen Matrix
				// nach, welche Action beim finden des elem auszuwählen ist.
				// Die erhaltenen Ergebnisse sind Indexen der Methoden Liste.
				// Erhaltener Index, ist der
				// Index des neuen Automatenstate

				intCurrentState = aActionDecider[intCurrentState][GetInputID(sInput[iLoop])];
				// The new state also decides which action runs on the current character.
				if (!PerformAction(ref intCurrentState, sInput[iLoop], ref stbElem, ref alSubField, ref alRecord, ref alParsedCsv))
				{
					sErr = "CSV format syntax error, pos." + iLoop.ToString();
					alParsedCsv.Clear();
					return false;
				}
			}
			// Feeds a final end-of-input step, so an open quoted field at the end of the input is
			// reported as truncated.
			if (intCurrentState != 0)
			{
				intCurrentState = aActionDecider[intCurrentState][5];
				if (!PerformAction(ref intCurrentState, '\0', ref stbElem, ref alSubField, ref alRecord, ref alParsedCsv))
				{
					sErr = "CSV format syntax error, field is truncated";
					alParsedCsv.Clear();
					bValid = false;
				}
			}
			return bValid;
		}
		/*  Description:
		 *          erfrage den input index fürs parsing
		 * 
		 *  WICHTIG: Darauf achten, dass _arrStateKeys mit aActionDecider
		 *           konsistent ist!!
		 *           In _arrStateKeys stehen Character, welche im Parsing
		 *           benötigt werden!
		 * 
		 *  Argument:
		 *          chrInput    Das Character, das im String auftritt.
		 * 
		 *  Return:
		 *          Index fürs Parsing.
		 * */
		private static int GetInputID(char chrInput)
		{
			int inListInputIndex;
			inListInputIndex = Array.IndexOf(_arrStateKeys, chrInput);
			// Any character not in _arrStateKeys maps to column 4.
			if (inListInputIndex == -1)
				inListInputIndex = _arrStateKeys.Length;
			return inListInputIndex;
		}
		/*  Description:
		 *          Führt die Aktion aus, die im parsing progress
		 *          stattfinden soll.
		 * 
		 *  Arguments:
		 *          intCurrState    in out
		 */
		private static bool PerformAction(ref int intCurrState, char chrInputChar, ref StringBuilder strElem, ref ArrayList alSubField, ref ArrayList alRecord, ref ArrayList alParsedCsv)
		{
			bool bSuccess = true;
			// This flag is kept in _bParsingRecord between calls, so the record-or-subfield choice
			// in case 5 sees the value set in case 7.
			bool bParsingRecord = _bParsingRecord;

			switch (intCurrState)
			{
				case 0: // New Line encountered, insert Record, clear variables
					if (strElem.Length != 0 || !bParsingRecord)
					{
						if (bParsingRecord)
						{
							alRecord.Add(strElem.ToString().Clone());
						}
						else
						{
							alSubField.Add(strElem.ToString().Clone());
							alRecord.Add(alSubField.Clone());
							alSubField.Clear();
						}
					}
					// Adds a copy of the record, because the record list is then cleared and
					// reused.
					alParsedCsv.Add(alRecord.Clone());
					alRecord.Clear();
					strElem.Remove(0, strElem.Length);
					bParsingRecord = true;
					break;
				case 1:
					strElem.Append(chrInputChar);
					break;
				case 3:
					strElem.Append(chrInputChar);
					break;
				case 5:
					// Falls es ein SubField ist, wird der akt. Text in das SubField
					// Array eingefügt.
					// Andernfalls wird der aktuelle Text in den Record eingefügt.
					if (bParsingRecord)
					{
						alRecord.Add(strElem.ToString().Clone());
					}
					else
					{
						alSubField.Add(strElem.ToString().Clone());
						alRecord.Add(alSubField.Clone());
						alSubField.Clear();
						bParsingRecord = true;
					}

					strElem.Remove(0, strElem.Length);
					break;
				case 7:
					if (bParsingRecord)
					{
						bParsingRecord = false;
					}

					if (strElem.Length != 0)
					{
						alSubField.Add(strElem.ToString().Clone());
						strElem.Remove(0, strElem.Length);
					}
					else
					{
						alSubField.Add(string.Empty);
					}

					break;
				case 8:  // Invalid input state
					bSuccess = false;
					break;
				default:
					break;
			}

			_bParsingRecord = bParsingRecord;
			return bSuccess;
		}
	}
}
