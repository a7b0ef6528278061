using Dravodor.TemplateLibrary.Collections;

namespace Dravodor.InternetMail.Protocols
{
    /// <summary>
    /// Received bytes waiting to be parsed: ReceiveBuffer holds them from ReceiveOffset on,
    /// ReceiveSize of them.
    /// </summary>
    public interface IResponseParserBlock
    {
        ListEx<byte> ReceiveBuffer { get; }

        int ReceiveOffset { get; set; }

        int ReceiveSize { get; }
    }
}
