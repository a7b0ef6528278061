/*
 * Enforces a monthly limit on sent documents by keeping a counter and a last-write date as two
 * properties of the Sent Messages folder. Validate throws TermsViolatedException once the stored
 * month and year match the server date and the counter has reached the limit. SendingCompleted
 * starts again from zero in a new month and writes back the counter plus one, stamped with the
 * server date. Validate is meant to run before a send and SendingCompleted after it.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Licensing;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Messaging;

namespace BrimeTro.Express.Plugin
{
	/// <summary>
	/// This class is responsible for check, whether sending is allowed.
	/// It checks license and balance of sending packages
	/// </summary>
	internal class DocumentsValidator
	{
		private IObjectDataManager _Obj;
		private int _MaxAllowed;

		private DS.OID _FolderID;
		/// <summary>
		/// Captured once in the constructor, so a long-lived validator keeps comparing against that
		/// moment, not the current time.
		/// </summary>
		private DateTime _ServerDate;
		/// <summary>
		/// Limit is reached, please use other activation
		/// </summary>
		private string _LimitReached;

		public DocumentsValidator(ISession session, int maxAllowed)
		{
			if (session == null) { throw new ArgumentNullException("session"); }

			this._ServerDate = session.UTCTime.ToLocalTime();
			this._FolderID = session.MessagingManager.GetSpecialMessagingFolder(SpecialMessagingFolder.SentMessages);

			this._Obj = session.ObjectDataManager;
			this._MaxAllowed = maxAllowed;


			#region Encoding
			Resources res = new Resources();
			#region Load My Translatable texts
			_LimitReached = res.Load(new byte[]
			{
				208, 155, 209, 150, 208, 188, 209, 150, 209, 130, 32, 208, 187,
				209, 150, 209, 134, 208, 181, 208, 189, 208, 183, 209, 150,
				209, 151, 32, 208, 189, 208, 176, 32, 208, 186, 209, 150, 208, 187,
				209, 140, 208, 186, 209, 150, 209, 129, 209, 130, 209, 140,
				32, 209, 129, 209, 130, 208, 178, 208, 190, 209, 128, 209, 142,
				208, 178, 208, 176, 208, 189, 208, 184, 209, 133, 32, 208,
				180, 208, 190, 208, 186, 209, 131, 208, 188, 208, 181, 208, 189, 209,
				130, 209, 150, 208, 178, 32, 208, 178, 208, 184, 209,
				135, 208, 181, 209, 128, 208, 191, 208, 176, 208, 189, 208, 190
			});
			#endregion
			#endregion
		}

		public static TPropertyTag TAG = PropertyTag.FromUInt32(0x2C2D0003);
		public static TPropertyTag DATE_TAG = PropertyTag.FromUInt32(0x2C2E0040);

		private void _Load(out int counter, out DateTime lastWriteDate)
		{
			// Both tags are requested in one call. Each result is checked against its tag before
			// use, so a missing property falls back to zero or to the server date.
			ObjectProperty[] props = _Obj.GetProperties(_FolderID, new TPropertyTag[] { TAG, DATE_TAG });
			if (props == null)
				throw new Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectNotExists("Sent folder not exists");

			counter = 0;
			if (props[0].PropertyTag.IsEquals(TAG))
				counter = props[0].Value.GetlVal();

			if (props[1].PropertyTag.IsEquals(DATE_TAG))
			{
				// The stored date is read as a Windows file time.
				DateTime lastModifiedOnServer = DateTime.FromFileTime(props[1].Value.GettVal());
				lastWriteDate = lastModifiedOnServer.ToLocalTime();
			}
			else
				lastWriteDate = this._ServerDate;
		}
		public void Validate()
		{
			// A limit of zero blocks every send without reading the folder.
			if (_MaxAllowed == 0)
			{
				throw new TermsViolatedException(this._LimitReached);
			}

			int counter;
			DateTime lastWriteDate;
			this._Load(out counter, out lastWriteDate);

			// Check for new month
			int serverMonth = this._ServerDate.Month;
			int lastWriteMonth = lastWriteDate.Month;

			// Example: with a limit of 10, a counter of 10 and a last write in the same month and
			// year, the send is refused. A last write in the previous month passes even at 10,
			// because SendingCompleted resets the counter.
			if (serverMonth == lastWriteMonth && this._ServerDate.Year == lastWriteDate.Year && counter >= this._MaxAllowed)
			{
				throw new TermsViolatedException(this._LimitReached);
			}
		}

		/// <summary>
		/// Sets new sending
		/// </summary>
		public void SendingCompleted()
		{
			int counter;
			DateTime lastWriteDate;
			this._Load(out counter, out lastWriteDate);

			// Also comparing the year keeps March of one year apart from March of the next.
			if (lastWriteDate.Month != this._ServerDate.Month || lastWriteDate.Year != this._ServerDate.Year)
				counter = 0;

			counter++;
			// The server date is written back, so the next load treats this month as current.
			var props = new ObjectProperty[] { ObjectPropertyBuilder.Create(counter, TAG), ObjectPropertyBuilder.Create(this._ServerDate, DATE_TAG) };
			this._Obj.SetProperties(_FolderID, props);
		}
	}
}
