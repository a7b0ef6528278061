using System;
using System.IO;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.FdFormFieldsProxy;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment
{
    /// <summary>
    /// The body of an attachment as the form scripts see it.
    /// </summary>
    internal sealed class FTStreamProxy : IFTStreamProxy
    {
        private readonly IAttachment _Attachment;

        public FTStreamProxy(IAttachment attachment)
        {
            _Attachment = attachment;
        }

        public string GetDataAsBase64()
        {
            return Convert.ToBase64String((byte[])LoadObject());
        }

        public void SetDataFromBase64(string pVal)
        {
            SaveObject(Convert.FromBase64String(pVal ?? string.Empty));
        }

        public void LoadFromFile(string FileName)
        {
            using (FileStream stream = File.OpenRead(FileName))
                _Attachment.WriteStreamToAttachment(stream);
        }

        /// <summary>
        /// The body as a byte array.
        /// </summary>
        public object LoadObject()
        {
            using (Stream stream = _Attachment.GetStream(BinaryStreamAccessMode.Read))
            using (MemoryStream copy = new MemoryStream())
            {
                if (stream != null)
                    stream.CopyTo(copy);
                return copy.ToArray();
            }
        }

        /// <summary>
        /// Replaces the body with a byte array, the text of a string, or another body.
        /// </summary>
        public void SaveObject(object pSrcObject)
        {
            IFTStreamProxy other = pSrcObject as IFTStreamProxy;
            if (other != null)
                pSrcObject = other.LoadObject();
            string text = pSrcObject as string;
            byte[] bytes = text != null ? System.Text.Encoding.UTF8.GetBytes(text) : (byte[])pSrcObject;
            using (MemoryStream stream = new MemoryStream(bytes ?? new byte[0]))
                _Attachment.WriteStreamToAttachment(stream);
        }

        /// <summary>
        /// FESaveCreateNotExist fails when the file exists; FESaveCreateOverWrite replaces it.
        /// </summary>
        public void SaveToFile(string FileName, FESaveOptionsProxy Options)
        {
            FileMode mode = Options == FESaveOptionsProxy.FESaveCreateNotExist ? FileMode.CreateNew : FileMode.Create;
            byte[] bytes = (byte[])LoadObject();
            using (FileStream stream = new FileStream(FileName, mode, FileAccess.Write))
                stream.Write(bytes, 0, bytes.Length);
        }

        public void Dispose()
        {
        }
    }
}
