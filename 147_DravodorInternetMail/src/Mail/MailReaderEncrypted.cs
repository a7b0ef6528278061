using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Dravodor.InternetMail.Mime;

namespace Dravodor.InternetMail.Mail
{
	/// <summary>
	/// Defines a MailReaderEncrypted class which implements the MailReader abstract class.
	/// </summary>
	public class MailReaderEncrypted : MailReader
	{
		#region Private Fields
		/// <summary>
		/// Holds the BaseReader of the email
		/// </summary>
		private BaseReader _Reader;

		/// <summary>
		/// Holds the ContentBoundary for encrypted content
		/// </summary>
		private byte[] _CryptedContentBoundary;

		/// <summary>
		/// Holds the EndOfContentBoundary for encrypted content
		/// </summary>
		private byte[] _EndOfContentBoundary;

		/// <summary>
		/// Write encrypted bytes
		/// </summary>
		private bool _WriteData;

		/// <summary>
		/// Holds the last lines to write without the last one
		/// </summary>
		private byte[] _LastDataToWrite;

		/// <summary>
		/// Holds the _Bytes to write
		/// </summary>
		private List<byte[]> _BytesList = new List<byte[]>();

		/// <summary>
		/// Holds an output stream with the encrypted data.
		/// </summary>
		private Stream _EncryptedStream;
		#endregion Private Fields



		#region Constructors
		/// <summary>
		/// Initialize a new instance of the MailReaderEncrypted class.
		/// </summary>
		/// <param name="reader">The BaseReader of the email</param>
		public MailReaderEncrypted(BaseReader reader)
		{
			_Reader = reader;
			// Every line the base reader reads passes through the handler, so capture works
			// whichever reader method drives the read.
			_Reader.OnLineReaded += this._Reader_OnLineReaded;
		}
		#endregion Constructors



		#region Methodes
		/// <summary>
		/// Handles each line read and collects the lines of the encrypted part
		/// </summary>
		private void _Reader_OnLineReaded(object sender, BaseReaderEventArgs e)
		{
			if (this._CryptedContentBoundary == null)
				return;

			// The first boundary match turns capture on and the next one turns it off, so the
			// boundary lines themselves are never captured.
			if (this._CompareBoundary(this._CryptedContentBoundary, e.Data))
			{
				// Content boundary encountered 

				if (this._WriteData == true)
				{
					this._WriteData = false;
					// Clearing the start boundary makes later lines return early, so only the
					// first signed part is captured.
					this._CryptedContentBoundary = null;
					this._FlushEncryptedData();
				}
				else
					this._WriteData = true;
			}
			else if (this._WriteData == true)
			{
				// Write the last lines 

				this._FlushData();

				// Each line is held back one step and written only when the next line arrives, so
				// the line just before the closing boundary is never written to the stream.
				this._LastDataToWrite = (byte[]) e.Data.Clone();
			}

			// Check the end of the body

			if (this._WriteData == true && this._EndOfContentBoundary != null && this._CompareBoundary(this._EndOfContentBoundary, e.Data) && this._IsLineContentBoundaryEOF(e.Data) == true)
			{
				this._WriteData = false;
				this._CryptedContentBoundary = null;
				this._EndOfContentBoundary = null;

				this._FlushData();
				this._FlushEncryptedData();
			}
		}

		/// <summary>
		/// Write last lines if needed.
		/// </summary>
		private void _FlushData()
		{
			if (this._LastDataToWrite != null)
			{
				this.EncryptedStream.Write(this._LastDataToWrite, 0, this._LastDataToWrite.Length);
				// The same array goes to both the stream and the list, so Bytes yields the lines
				// in the order they were written.
				this._BytesList.Add(this._LastDataToWrite);
			}
			
			this._LastDataToWrite = null;
		}

		/// <summary>
		/// Flush the encrypted data and reset the stream position to the beginning
		/// </summary>
		private void _FlushEncryptedData()
		{
			// The position is reset so the caller reads the captured bytes from the start.
			this.EncryptedStream.Position = 0;
			this.EncryptedStream.Flush();
		}
		#endregion Methodes



		#region Properties
		/// <summary>
		/// Gets all encrypted Bytes. 
		/// </summary>
		public IEnumerable<byte[]> Bytes
		{
			get	{ return this._BytesList; }
		}

		/// <summary>
		/// Gets the output stream for the encrypted content.
		/// </summary>
		public Stream EncryptedStream
		{
			get
			{
				// The stream is created on first use, so it exists only once a line has been
				// captured or the capture has ended.
				if (this._EncryptedStream == null)
					this._EncryptedStream = this._Reader.CreateContentStream();
				return this._EncryptedStream;
			}
		}
		#endregion Properties





		#region MailReader Members
		/// <summary>
		/// CompareContentBoundary
		/// <param name="otherContentBoundary"></param> 
		/// </summary>
		public override bool CompareContentBoundary(string otherContentBoundary)
		{
			return this._Reader.CompareContentBoundary(otherContentBoundary);
		}

		/// <summary>
		/// Determine the boundary to use when reading content
		/// </summary>
		public override string ContentBoundary
		{
			set { this._Reader.ContentBoundary = value;}
		}

		/// <summary>
		/// CurrentContentBoundary
		/// </summary>
		public override byte[] CurrentContentBoundary
		{
			get { return this._Reader.CurrentContentBoundary; }
		}

		/// <summary>
		/// CreateContentStream
		/// </summary>
		public override Stream CreateContentStream()
		{
			return this._Reader.CreateContentStream();
		}

		/// <summary>
		/// IsCurrentLineContentBoundary
		/// </summary>
		public override bool IsCurrentLineContentBoundary
		{
			get { return this._Reader.IsCurrentLineContentBoundary; }
		}

		/// <summary>
		/// IsCurrentLineEndOfContentBoundary
		/// </summary>
		public override bool IsCurrentLineEndOfContentBoundary
		{
			get { return this._Reader.IsCurrentLineEndOfContentBoundary; }
		}

		/// <summary>
		/// OriginalStream
		/// </summary>
		public override Stream OriginalStream
		{
			get { return this._Reader.OriginalStream; }
		}

		/// <summary>
		/// ReadContent
		/// <param name="contentLineReaded"></param> 
		/// </summary>
		public override void ReadContent(Action<BaseReader, byte[]> contentLineReaded)
		{
			this._Reader.ReadContent(contentLineReaded);
		}

		/// <summary>
		/// ReadHeaders
		/// <param name="headers"></param> 
		/// <param name="decodeHeaders"></param> 
		/// </summary>
		public override void ReadHeaders(HeaderCollection headers, bool decodeHeaders)
		{
			this._Reader.ReadHeaders(headers, decodeHeaders);

			// Check the Content-Type header

			if (this._CryptedContentBoundary != null && this._EndOfContentBoundary != null)
				return;

			string contentType = headers[MailHeaderInfo.GetString(MailHeaderID.ContentType)];

			if (string.IsNullOrEmpty(contentType) == true)
				return;

			ContentType value = new ContentType(contentType);

			// Only a "signed" subtype starts capture; its boundary marks where the protected part
			// begins and ends. A later Content-Type with a boundary only sets the end boundary.
			if (this._CryptedContentBoundary == null)
			{
				// Test for multipart/signed boundary content

				if (string.Compare(value.SubType, "signed", StringComparison.OrdinalIgnoreCase) == 0)
				{
					// The boundary is turned into bytes with the system default encoding so it can
					// be compared with raw line bytes.
					this._CryptedContentBoundary = Encoding.Default.GetBytes(value.Boundary);
				}
			}
			else
			{
				// Determine the boundary were the encrypted part end

				if (string.IsNullOrEmpty(value.Boundary) == false)
					this._EndOfContentBoundary = Encoding.Default.GetBytes(value.Boundary);
			}
		}

		/// <summary>
		/// ReadToBoundary
		/// </summary>
		public override void ReadToBoundary(string boundary)
		{
			this._Reader.ReadToBoundary(boundary);
		}
		#endregion MailReader Members
	}
}
