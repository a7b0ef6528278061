namespace MiroRia
{
  using System;
  using System.IO;
  using System.Runtime.InteropServices;
  using Dravodor.JalmeZo.Cryptography;

  internal partial class DigitalSignatureProducerContext :
    BaseSignatureContext,
      Dravodor.JalmeZo.Cryptography.IDigitalSignatureProducerContext,
			Dravodor.JalmeZo.Cryptography.IFileSignProducerSeparate
  {
    protected DS.TPropertyTag _IncludeCryptographicContenTimeStampTag;
    protected DS.TPropertyTag _IncludeCryptographicDigitalSignatureTimeStampTag;
    protected DS.TPropertyTag _TimestampServerAddressTag;
    protected DS.OID _SyderioProviderOID;

			/// <summary>
			/// Конструктор контекста формировани¤ подписей.
			/// </summary>
			/// <param name="providerContext">¬нешний контекст провайдера.</param>
      public DigitalSignatureProducerContext(ProviderContext providerContext)
        : base(providerContext, null)
      {
        // These identifiers are parsed from fixed literals each time a context is created.
        _SyderioProviderOID =
          Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000042A3C04E8B99A4205BCB1A8E6382982D8");

        _IncludeCryptographicContenTimeStampTag =
          Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x90B0000B");

        _IncludeCryptographicDigitalSignatureTimeStampTag =
          Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x90B1000B");

        _TimestampServerAddressTag =
          Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x90B2001E");

      }

        /// <summary>
        /// Downloads the file into a temp folder, hashes it in 1 MiB chunks, removes the folder,
        /// then signs.
        /// </summary>
        public virtual Byte[] SignFileSeparate(DS.OID fileID, out String signatureFileName)
        {
            const Int32 bufferSize = 1024 * 1024;
            Int32 count;
            Byte[] buffer = new Byte[bufferSize];
            Byte[] t;

            String tempDeviceFolderName = Dravodor.TemplateLibrary.IO.TempFolder.CreateTempFolder("DRAVODOR-On-Line", "SYDERIO");
            FileStream f = null;

            try
            {
                String filePath = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Utils.Attach.DownloadAttach(this.ProviderContext.Provider.Site.Session.Session, fileID, tempDeviceFolderName, null, 0);
                signatureFileName = filePath + ".p7s";

                f = File.OpenRead(filePath);

					// A short read counts as end of file: the partial chunk is copied to an
					// exact-size array so stale buffer bytes are not hashed, and the loop stops. A
					// 2.5 MiB file is fed as 1, 1 and 0.5 MiB.
					while ((count = f.Read(buffer, 0, bufferSize)) > 0)
					{
						if (count != bufferSize)
						{
							t = new Byte[count];
							Array.Copy(buffer, t, count);
							UpdateHash(t);
							break;
						}
						else
						{
							UpdateHash(buffer);
						}
					}
            }
            finally
            {
                // The stream is closed before the folder is deleted, since the downloaded file
                // sits inside it.
                if (f != null) { f.Dispose(); }
                try
                {
                    Directory.Delete(tempDeviceFolderName, true);
                }
                catch (Exception)
                {
                    //В случае отсутствия dll на диск С в папку Temp создаётся пустая директория
                }
            }

            // All input is already buffered in memory, so signing no longer needs the deleted
            // file.
            return ProduceSign();
        }

			/// <summary>
			/// ћенеджер подписи, используемый контекстом.
			/// </summary>
      public virtual Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.IManager Manager
      {
        get
          { return this.ProviderContext.Provider.Site.Session.ObjectDataManager.DigitalSignatureManager; }
      }

			/// <summary>
			/// »нициализаци¤ контекста.
			/// </summary>
			/// <param name="args">јргументы инициализации.</param>
      protected override void Initialize(Object args)
      {
      }

      /// <summary>
      /// Same round trip as in Provider: the result stops at the first null character.
      /// </summary>
      protected unsafe void _MarshalString(String s, out String os) {
      IntPtr hString = Marshal.StringToHGlobalUni(s);
      char* p_str = (char*)hString.ToPointer();
      os = String.Empty;
      if (p_str != null) {
        char* t = p_str;
        while (*t != 0)
          t++;
        int len = (int)(t - p_str);
        os = new String(p_str, 0, len);
      }
      Marshal.FreeHGlobal(hString);
    }

    /// <summary>
    /// Writes fixed bytes at fixed offsets; rawData must hold at least 76 bytes. Offsets 23 to 54
    /// and 57 to 72 are not written here and keep whatever the caller put there.
    /// </summary>
    protected unsafe void _FillRawData(byte* rawData)
    {
		  rawData[0] = 0x30; //(65 30) SEQUENCE OF : CompoundType = 30
		  rawData[1] = 0x4a; //length in octets = 74
		  rawData[2] = 0x02; //(02 01) INTEGER : IntType = 2
		  rawData[3] = 0x01; //length in octets = 1
		  rawData[4] = 0x01; //Value value = 1

		  rawData[5] = 0x30; //(65 30) SEQUENCE OF : CompoundType = 30
		  rawData[6] = 0x30; //length in octets = 48
		  rawData[7] = 0x30; //(65 30) SEQUENCE OF : CompoundType = 30
		  rawData[8] = 0x0c; //length in octets = 12

		  rawData[9] = 0x06; //(10 06) OBJECT IDENTIFIER : ObjectID = 6
  		rawData[10] = 0x0a; //length in octets = 10
  		rawData[11] = 0x2a; //Value value = 42
  		rawData[12] = 0x86; //Value value = 134
  		rawData[13] = 0x24; //Value value = 36
  		rawData[14] = 0x02; //Value value = 2
  		rawData[15] = 0x01; //Value value = 1
  		rawData[16] = 0x01; //Value value = 1
  		rawData[17] = 0x01; //Value value = 1
  		rawData[18] = 0x01; //Value value = 1
  		rawData[19] = 0x02; //Value value = 2
  		rawData[20] = 0x01; //Value value = 1

      rawData[21] = 0x04; //(04 20) Unknown type 4 0x04
		  rawData[22] = 0x20; //length in octets = 32

      rawData[55] = 0x02; //Value value = 2
		  rawData[56] = 0x10; //Value value = 16

      rawData[73] = 0x01; //Value value = 1
		  rawData[74] = 0x01; //Value value = 1
		  rawData[75] = 0xff; //Value value = 255
    }

  }
}
