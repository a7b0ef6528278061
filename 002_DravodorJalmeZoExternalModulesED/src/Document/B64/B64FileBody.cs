/*
 * Encodes file contents as Base64 text, either from a file on disk or from an attachment object
 * held by the object data manager. Both paths end in _Base64FromStream, which streams the input in
 * fixed-size chunks through a Base64 transform. The attachment path first asks for the name and
 * the binary body in one call. It encodes the body directly when it comes back inline. It streams
 * the body only when the second value reports one particular error. Anything else is reported as a
 * zero-length file.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Document.B64
{
    using AttachSchem = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment;
    using Dravodor.JalmeZo.ApplicationServer.IO;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
    class B64FileBody : IB64FileBody
    {
        /// <summary>
        /// Из-за ограничений IBinaryNotes на размер получения за один раз ограничиваем 512Кб
        /// </summary>
        public const int BASE64_CONVERT_CHUNK_SIZE = 1024 * 512;

        /// <summary>
        /// Data manager used to read attachment properties and to open binary streams. It is set
        /// once in the constructor and is never null.
        /// </summary>
        private IObjectDataManager _Obj;

        public B64FileBody(IObjectDataManager obj)
        {
            _Obj = obj ?? throw new ArgumentNullException("obj");
        }

        /// <summary>
        /// Reads the stream to its end and returns the Base64 text. The CryptoStream buffers any
        /// partial 3-byte group between writes, so chunk boundaries do not affect the output. For
        /// example, 524288 bytes is not a multiple of 3, yet it still encodes seamlessly.
        /// </summary>
        private string _Base64FromStream(Stream fin)
        {
            using (System.Security.Cryptography.ToBase64Transform base64Transform = new ToBase64Transform())
            {
                byte[] inputBytesBuffer = new byte[BASE64_CONVERT_CHUNK_SIZE];
                using (MemoryStream msOutput = new MemoryStream())
                {
                    byte[] outputBytesAll = null;
                    using (System.Security.Cryptography.CryptoStream csEncode = new CryptoStream(msOutput, base64Transform, CryptoStreamMode.Write))
                    {
                        int readCount;
                        do
                        {
                            // Reads at most one chunk per pass. A read of 0 ends the loop, so an
                            // empty stream yields an empty string.
                            readCount = fin.Read(inputBytesBuffer, 0, BASE64_CONVERT_CHUNK_SIZE);
                            if (readCount > 0)
                                csEncode.Write(inputBytesBuffer, 0, readCount);
                        } while (readCount > 0);
                    }
                    msOutput.Flush();
                    // The final padded block is written when csEncode is disposed, so the array is
                    // taken only after that using block closes.
                    outputBytesAll = msOutput.ToArray();
                    // Base64 output is ASCII only, so decoding it as UTF-8 gives the exact text.
                    return Encoding.UTF8.GetString(outputBytesAll);
                }
            }
        }

        public string GetBase64FileBodyForFile(string fileName)
        {
            using (FileStream fs = File.Open(fileName, FileMode.Open, FileAccess.Read))
            {
                return _Base64FromStream(fs);
            }
        }

        public string GetBase64FileBody(DS.OID attachID)
        {
            var propValues = _Obj.GetProperties(attachID, new DS.TPropertyTag[] { AttachSchem.PR_ATTACH_LONG_FILENAME, AttachSchem.PR_ATTACH_DATA_BIN });
            // Both tags are requested, so index 0 must be the name. A missing name means the
            // attachment is treated as absent.
            if ((propValues==null) || (propValues.Length==0) || !propValues[0].PropertyTag.IsEquals(AttachSchem.PR_ATTACH_LONG_FILENAME))
                throw new ApplicationException(string.Format("Attach {0} not exists or has no name", attachID.ToStringRepresentation()));

            string fileName = propValues[0].Value.GetstrVal();

            //1. В одной транзакции чтения большой бинарник не получить
            if (propValues[1].PropertyTag.IsEquals(AttachSchem.PR_ATTACH_DATA_BIN))
                return Convert.ToBase64String(propValues[1].Value.GetbinVal());

            // Reached when the binary slot did not come back inline. Only discriminator 10 with
            // exactly this error code leads to streaming. Every other result falls through to the
            // zero-length exception below.
            if ((propValues[1].Value.Discriminator == 10) && (propValues[1].Value.GetlErr() == -2147220731))
            {
                //2. Поточный способ быстрее, чем кусочно читать
                using (var sIN = StreamAccessOptimizer.WrapStream(_Obj.UpdateBinaryStream(attachID, AttachSchem.PR_ATTACH_DATA_BIN, BinaryStreamAccessMode.Read)))
                {
                    return _Base64FromStream(sIN);
                }
            }

            //Файл имеет нулевую длину
            throw new System.ApplicationException("File '" + fileName + "' has zero length");
        }

    }
}
