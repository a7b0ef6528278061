using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.FdFormFieldsProxy;
using OID = DS.OID;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment
{
    /// <summary>
    /// One attachment as the form scripts see it.
    /// </summary>
    internal sealed class FdAttachmentProxy : IFdAttachmentProxy
    {
        private readonly IAttachment _Attachment;

        public FdAttachmentProxy(IAttachment attachment)
        {
            _Attachment = attachment;
        }

        public OID OID
        {
            get { return _Attachment.ObjectHolder.Id; }
        }

        public string ID
        {
            get { return ApplicationServer.Converters.OID.ToString(OID); }
        }

        public string Name
        {
            get { return _Attachment.LongFileName; }
            set { _Attachment.SetFileName(value); }
        }

        public IFTStreamProxy Stream
        {
            get { return new FTStreamProxy(_Attachment); }
            set { new FTStreamProxy(_Attachment).SaveObject(value); }
        }

        public void LoadFromFile(string bstrFileName)
        {
            new FTStreamProxy(_Attachment).LoadFromFile(bstrFileName);
        }

        /// <summary>
        /// varOptions is a FESaveOptionsProxy value; without it an existing file is replaced.
        /// </summary>
        public void SaveToFile(string bstrFileName, object varOptions)
        {
            FESaveOptionsProxy options = varOptions is FESaveOptionsProxy || varOptions is int
                ? (FESaveOptionsProxy)System.Convert.ToInt32(varOptions)
                : FESaveOptionsProxy.FESaveCreateOverWrite;
            new FTStreamProxy(_Attachment).SaveToFile(bstrFileName, options);
        }

        public void Dispose()
        {
        }
    }
}
