/*
 * Holds the fields of one incoming document and of one page of the incoming-documents API, as
 * Newtonsoft.Json deserializes them. Raw values are kept as strings. Read-only Converted
 * properties turn dates and the amount into typed values and return DateTime.MinValue or -1 when
 * the input is missing or cannot be parsed; DocumentsTask checks these sentinels before setting
 * properties. ResultIncomingDocuments carries one page of documents plus the cursor for the next
 * page.
 */
using System;

namespace Dravodor.JalmeZo.ExternalModules.Vchasno.Tasks
{
	internal class IncomingDocument
	{
		private string _ID;
		private string _Status;
		private string _Title;
		private string _Extension;
		private string _Type;
		private string _Number;
		private string _Date;
		private string _Amount;
		private string _First_Sign_By; 
		private int _Signatures_To_Finish; 
		private string _Date_Created;
		private string _Date_Delivered;
		private bool _Is_Delivered;
		private string _Preview_Url;
		private string _Url;
		private bool _Is_Multilateral;
		private string _Category;
		private string _Edrpou_Owner;
		private string _Company_Name;

		public IncomingDocument() { }

		public string ID
		{
			get
			{
				return _ID;
			}

			set
			{
				_ID = value;
			}
		}

		public string Status
		{
			get
			{
				return _Status;
			}

			set
			{
				_Status = value;
			}
		}

		public string Title
		{
			get
			{
				return _Title;
			}

			set
			{
				_Title = value;
			}
		}

		public string Extension
		{
			get
			{
				return _Extension;
			}

			set
			{
				_Extension = value;
			}
		}

		public string Type
		{
			get
			{
				return _Type;
			}

			set
			{
				_Type = value;
			}
		}

		public string Number
		{
			get
			{
				return _Number;
			}

			set
			{
				_Number = value;
			}
		}

		public string Date
		{
			get
			{
				return _Date;
			}

			set
			{
				_Date = value;
			}
		}

		/// <summary>
		/// Parses _Date with the current culture's rules. Null or unparseable text gives
		/// DateTime.MinValue.
		/// </summary>
		public DateTime ConvertedDate
		{
			get
			{
				DateTime outDate;

				if (DateTime.TryParse(_Date, out outDate))
				{
					return outDate;
				}

				return DateTime.MinValue;
			}
		}

		public string Amount
		{
			get
			{
				return _Amount;
			}

			set
			{
				_Amount = value;
			}
		}

		/// <summary>
		/// The raw amount is in minor units. A comma is inserted before the last two digits, so
		/// "12345" becomes "123,45" and then 123.45 in a culture whose decimal separator is a
		/// comma. Strings of two characters or fewer are parsed and divided by 100. Null or unparseable
		/// input gives -1.
		/// </summary>
		public double Converted_Amount
		{
			// Returns -1 for null input; that sentinel tells DocumentsTask to leave the amount
			// out.
			get
			{
				if (_Amount == null)
					return -1;

				var source = _Amount;

				// Strings of one or two characters get no comma inserted.
				if (source.Length > 2)
				{
					var hrn = source.Substring(0, source.Length - 2);
					var kop = source.Substring(source.Length - 2, 2);

					source = hrn + "," + kop;
				}

				double convertedAmount;

				if (double.TryParse(source, out convertedAmount))
				{
					// Short input is scaled here instead: "7" parses to 7 and returns 0.07, "45"
					// returns 0.45.
					return  _Amount.Length > 2 ? convertedAmount : convertedAmount / 100;
				}
					
				return -1;
			}
			
		}

		public string First_Sign_By
		{
			get
			{
				return _First_Sign_By;
			}

			set
			{
				_First_Sign_By = value;
			}
		}

		/// <summary>
		/// Zero when the response leaves this value out.
		/// </summary>
		public int Signatures_To_Finish
		{
			get
			{
				return _Signatures_To_Finish;
			}

			set
			{
				_Signatures_To_Finish = value;
			}
		}

		public string Date_Created
		{
			get
			{
				return _Date_Created;
			}

			set
			{
				_Date_Created = value;
			}
		}

		/// <summary>
		/// Same parsing as ConvertedDate: null or unparseable text gives DateTime.MinValue.
		/// </summary>
		public DateTime Converted_Date_Created
		{
			get
			{
				DateTime outDate;

				if (DateTime.TryParse(_Date_Created, out outDate))
				{
					return outDate;
				}

				return DateTime.MinValue;
			}
		}

		public string Date_Delivered
		{
			get
			{
				return _Date_Delivered;
			}

			set
			{
				_Date_Delivered = value;
			}
		}

		/// <summary>
		/// Same parsing and DateTime.MinValue sentinel as the other date conversions.
		/// </summary>
		public DateTime Converted_Date_Delivered
		{
			get
			{
				DateTime outDate;

				if (DateTime.TryParse(_Date_Delivered, out outDate))
				{
					return outDate;
				}

				return DateTime.MinValue;
			}
		}

		public bool Is_Delivered
		{
			get
			{
				return _Is_Delivered;
			}

			set
			{
				_Is_Delivered = value;
			}
		}

		public string Preview_Url
		{
			get
			{
				return _Preview_Url;
			}

			set
			{
				_Preview_Url = value;
			}
		}

		public string Url
		{
			get
			{
				return _Url;
			}

			set
			{
				_Url = value;
			}
		}

		public bool Is_Multilateral
		{
			get
			{
				return _Is_Multilateral;
			}

			set
			{
				_Is_Multilateral = value;
			}
		}

		public string Category
		{
			get
			{
				return _Category;
			}

			set
			{
				_Category = value;
			}
		}

		public string Edrpou_Owner
		{
			get
			{
				return _Edrpou_Owner;
			}

			set
			{
				_Edrpou_Owner = value;
			}
		}

		public string Company_Name
		{
			get
			{
				return _Company_Name;
			}

			set
			{
				_Company_Name = value;
			}
		}
	}

	/// <summary>
	/// One page of results: the documents on the page and the cursor for the next page.
	/// </summary>
	internal class ResultIncomingDocuments
	{
		private IncomingDocument[] _Docs;
		private object _Next_cursor;

		public ResultIncomingDocuments() { }

		/// <summary>
		/// May be null or empty; DocumentsTask then adds nothing from this page.
		/// </summary>
		public IncomingDocument[] Documents
		{
			get
			{
				return _Docs;
			}

			set
			{
				_Docs = value;
			}
		}

		/// <summary>
		/// Kept as an object and put back into the next request's query through its ToString form.
		/// Null means there are no more pages.
		/// </summary>
		public object Next_cursor
		{
			get
			{
				return _Next_cursor;
			}

			set
			{
				_Next_cursor = value;
			}
		}
	}

}
