using System;
using System.Collections;
using System.Text;

namespace Dravodor.JalmeZo.ObjectModel.CsvConverter
{
	public class CsvConverters
	{
		/// <summary>
		/// Feldseperator
		/// Standard = ";"
		/// </summary>
		static public char cSep
		{
			// The separator lives in both tables: index 0 of the forbidden set used for quoting
			// and index 1 of the parser keys, whose position selects the separator column of the
			// state table.
			set
			{
				_arrForbidden[0] = _arrStateKeys[1] = value;
			}
			get
			{
				return _arrForbidden[0];
			}
		}

		static char[] _arrStateKeys = {'\"',';','\n','\r'};
		static char[] _arrForbidden = {';', '\r', '\n'};

		/// <summary>
		/// Sonderzeichen im CSV-Format + Kapselung
		/// </summary>
		/// <param name="sField">Die zu prüfende Zeichenkette</param>
		/// <returns>Die geprüfte Zeichenkette</returns>
		private static string CsvValidation(string sField)
		{
			// A field is quoted only if it contains the separator, a quote, CR or LF; inner quotes are
			// then doubled, e.g. a;"b becomes "a;""b". sField must not be null.
			if(sField.IndexOfAny(_arrForbidden) != -1 || sField.IndexOf('\"') != -1)
			{
				sField = sField.Replace("\"", "\"\"");
				sField = sField.Insert(0, "\"");
				sField = sField.Insert(sField.Length, "\"");
			}

			// This runs after quoting, so a quoted x CRLF y is written with a bare LF.
			sField = sField.Replace("\r\n", "\n");
			
			return sField;
		}

		/// <summary>
		/// Baut die ArrayListe in einen, mit dem Feldseperator getrennten, String
		/// </summary>
		/// <param name="alSource">Die Arraylist mit den Informationen für einen Datensatz</param>
		/// <returns>Die fertig formatierte Zeichenkette</returns>
		/// <remarks>Wird gerne zum Ausgeben von Informationen verwendet, da Excel gut mit CSV kann.</remarks>
		public static string CsvCombine(ArrayList alSource)
		{
			// Items must be non-null strings or ArrayLists of strings; an empty list gives an
			// empty string.
			StringBuilder sbCombinedString = new StringBuilder();
			StringBuilder sbChild = new StringBuilder();

			bool fFirstRun = false;
			string strItem = string.Empty;

			foreach (object oItem in alSource)
			{
				if (oItem.GetType() == typeof(String))
					strItem = CsvValidation(oItem as string);
				else
				{
					// Any non-string item is treated as a multi-value list: its parts are joined
					// with CRLF inside one pair of quotes, e.g. a and b become "a", CRLF, "b"
					// wrapped in quotes.
					ArrayList alMultiData = (oItem as ArrayList);
					sbChild.Remove(0, sbChild.Length);
					sbChild.Append("\"");
					for (int j = 0; j < alMultiData.Count; j++)
					{
						sbChild.Append((alMultiData[j] as string).Replace("\"", "\"\"").Replace("\r\n", "\n"));
						if (j < alMultiData.Count - 1)
							sbChild.Append("\r\n");
					}
					strItem = sbChild.ToString() + "\"";
				}
				// The separator is written before every item except the first.
				if (fFirstRun)
					sbCombinedString.AppendFormat("{0}{1}", _arrForbidden[0], strItem);
				else
				{
					fFirstRun = true;					
					sbCombinedString.Append(strItem);
				}
			}
			return sbCombinedString.ToString();
		}

		#region CSV-Parser (Zustandsautomat)

		/// <summary>
		/// Rows are parser states, columns the input class from GetInputID: 0 quote, 1 separator, 2
		/// LF, 3 CR, 4 any other character; column 5 is used only for end of input. State 8 is the
		/// syntax error.
		/// </summary>
		static int[][] aActionDecider = {
			/* 0 */                      new int[]{2, 5, 0, 4, 1, 0},
			/* 1 */                      new int[]{1, 5, 0, 4, 1, 0},
			/* 2 */                      new int[]{4, 3, 6, 2, 3, 8},
			/* 3 */                      new int[]{4, 3, 3, 6, 3, 8},
			/* 4 */                      new int[]{3, 5, 0, 4, 6, 0},
			/* 5 */                      new int[]{2, 5, 0, 4, 1, 0},
			/* 6 */                      new int[]{8, 8, 7, 8, 8, 8},
			/* 7 */                      new int[]{4, 3, 3, 8, 3, 8},
			/* 8 */                      new int[]{8, 8, 8, 8, 8, 8}
		};



		/// <summary>
		/// Parst die Zeichenkette und gibt die ArrayList zurück
		/// Benutzt einen Zustandsautomaten.
		/// </summary>
		/// <param name="sInput">Der zu parsende String</param>
		/// <param name="alParsedCsv">Die ArrayList, in die der Output geschrieben wird.</param>
		/// <param name="sErr">Meldet, was alles schiefgegangen ist</param>
		/// <returns><code>true</code>, wenn der Parser fehlerfrei durchlief</returns>
		public static bool CsvParser(string sInput, ref ArrayList alParsedCsv, ref string sErr)
		{
			bool fRes = true;
			int i, c;
			int iCurrState = 0;
			ArrayList alRecord		= new ArrayList();
			ArrayList alSubField	= new ArrayList();
			StringBuilder strElement = new StringBuilder(string.Empty);
			c = sInput.Length;

			iCurrState = 0;
			for (i = 0; i < c; i++)
			{
				// Each character first picks the next state, then PerformAction runs the step
				// bound to that state.
				iCurrState = aActionDecider[iCurrState][GetInputID(sInput[i])];
				if (!PerformAction(ref iCurrState, sInput[i], ref strElement,
					ref alSubField, ref alRecord, ref alParsedCsv))
				{
					const int LEN = 100;
					sErr = "CSV format syntax error, pos." + i;
					// The 100 characters before the error position are added only when more than
					// 100 precede it.
					if(i > 0 && i-LEN > 0)
					{
						try
						{
							string compare = sInput.Substring(i-LEN,LEN);
							sErr += " :" + compare;
						}
						catch(Exception){} // just discard the additional info :-)
					
					}				
					// Errors inside the input throw, while a truncated end returns false; both
					// leave alParsedCsv empty.
					alParsedCsv.Clear();
					throw new ApplicationException(sErr);
				}
			}
			// End of input is fed through column 5 to flush the last field and record, unless a
			// record has just ended.
			if (iCurrState != 0)
			{
				iCurrState = aActionDecider[iCurrState][5];
				if (!PerformAction(ref iCurrState, '\0', ref strElement,
					ref alSubField, ref alRecord, ref alParsedCsv))
				{
					sErr = "CSV format syntax error, field is truncated";
					alParsedCsv.Clear();
					fRes = false;
				}
			}
			return fRes;
		}



		private static int GetInputID(char chrInput)
		{
			int i;
			if ((i = Array.IndexOf(_arrStateKeys, chrInput)) == -1)
				i = _arrStateKeys.Length;
			return i;
		}



		private static bool PerformAction(ref int intCurrState, char chrInputChar,
			ref StringBuilder strElem, ref ArrayList alSubField, 
			ref ArrayList alRecord, ref ArrayList alParsedCsv)
		{
			bool fRes = true;
			// True while no earlier lines of a quoted field are held in alSubField.
			bool fIsSingle = alSubField.Count == 0;

			switch (intCurrState)
			{
				case 0:  //neuer Datensatz
					// The pending field ends the record. Records are added as shallow copies when
					// state 0 is entered, so alRecord can be cleared and reused.
					if (fIsSingle)
						alRecord.Add(strElem.ToString().Clone());
					else
					{
						alSubField.Add(strElem.ToString().Clone());
						alRecord.Add(alSubField.Clone());
						alSubField.Clear();
					}
					alParsedCsv.Add(alRecord.Clone());
					alRecord.Clear();
					strElem.Remove(0, strElem.Length);
					fIsSingle = true;
					break;
				case 1:
					strElem.Append(chrInputChar);
					break;
				case 2:
					break;
				case 3:
					strElem.Append(chrInputChar);
					break;
				case 4:
					break;
				case 5:  //neues Feld 
					if (fIsSingle)
						alRecord.Add(strElem.ToString().Clone());
					else
					{
						alSubField.Add(strElem.ToString().Clone());
						alRecord.Add(alSubField.Clone());
						alSubField.Clear();
					}
					strElem.Remove(0, strElem.Length);
					break;
				case 6:
					break;
				case 7:
					if (fIsSingle)
						fIsSingle = false;
					if (strElem.Length != 0)
					{
						alSubField.Add(strElem.ToString().Clone());
						strElem.Remove(0, strElem.Length);
					}
					else
						alSubField.Add(string.Empty);
						
					break;
				case 8:  //Syntaxfehler
					fRes = false;
					break;
			}
			return fRes;
		}
		#endregion CSV-Parser (Zustandsautomat)
	}
}
