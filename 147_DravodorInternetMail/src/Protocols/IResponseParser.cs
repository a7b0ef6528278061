namespace Dravodor.InternetMail.Protocols
{
    /// <summary>
    /// Parses a server reply from received bytes, a block at a time, until it is complete.
    /// </summary>
    public interface IResponseParser
    {
        void Reset();

        /// <summary>Consumes the bytes of the block that belong to the reply.</summary>
        void Parse(IResponseParserBlock block);

        bool IsValid { get; }

        bool IsComplete { get; }

        bool IsSuccessful { get; }

        string FirstLine { get; }
    }
}
