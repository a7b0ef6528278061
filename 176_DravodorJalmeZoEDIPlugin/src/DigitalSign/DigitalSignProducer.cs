using System;
using System.IO;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.Cryptography;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.DigitalSignature.Sign;

namespace Dravodor.JalmeZo.EDI.Plugin.DigitalSign
{
	/// <summary>
	/// Hitelesítés készítő a küldéshez, átvételhez
	/// </summary>
	class DigitalSignProducer
	{
		private IJalmeZoSession _Session;

		/// <summary>
		/// Konstruktor létrehozása
		/// </summary>
		/// <param name="session">JalmeZo modell hozzáférés</param>
		public DigitalSignProducer(IJalmeZoSession session)
		{
			if (session == null)
			{
				throw new ArgumentNullException("session");
			}
			_Session = session;
		}

		/// <summary>
		/// Buffer alapján hitelesítő készítése
		/// </summary>
		/// <param name="data">Aláírandó adat</param>
		/// <returns>Az aláíró blokk</returns>
		public byte[] SignBuffer(byte[] data)
		{
			// Wraps the buffer in a stream so buffers and streams share one signing path.
			using (var ms = new MemoryStream(data))
			{
				return SignStream(ms);
			}
		}

		/// <summary>
		/// Stream alapján hitelesítő készítése
		/// </summary>
		/// <param name="sourceStream">Aláírandó adatfolyam</param>
		/// <returns>Az aláíró blokk</returns>
		public byte[] SignStream(Stream sourceStream)
		{
			// startup
			var license = new SignatureLicense(_Session);
			// The current user's signing license is checked before any cryptographic context is
			// created, so an unlicensed user gets no signature.
			license.ValidateLicensedEDSCurrentUser();

			// sign process
			var context = new Cryptography.DigitalSignatureContext(_Session.Session);
			var provider = context.Provider;
			provider.Initialize();
			using (var providerContext = provider.CreateProviderContext())
			{
				using (var dsc = providerContext.CreateDigitalSignatureProducerContext())
				{
					using (var stream = StreamAccessOptimizer.WrapStream(sourceStream))
					{
						// Data is hashed in blocks of 256 KiB (0x40000 bytes) rather than loaded
						// whole, so large PDFs are not read into memory at once.
						var blockSize = 0x40000;
						var buffer = new byte[blockSize];
						while (true)
						{
							var readLen = stream.Read(buffer, 0, blockSize);
							if (readLen == 0)
							{
								break;
							}

							var b = buffer;
							// UpdateHash takes a whole array, so a short read is copied into an
							// exact-length array to keep stale bytes out of the hash; for example
							// a 300,000-byte stream gives one full block of 262,144 bytes and then
							// 37,856 bytes.
							if (readLen < blockSize)
							{
								b = new byte[readLen];
								for (var i = 0; i < readLen; ++i)
								{
									b[i] = buffer[i];
								}
							}
							dsc.UpdateHash(b);
						}
					}

					// The signature covers everything read from the current position to the end of
					// the stream.
					var sign = dsc.ProduceSign();
					return sign;
				}
			}
		}

	}
}
