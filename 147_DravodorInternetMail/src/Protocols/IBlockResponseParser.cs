namespace Dravodor.InternetMail.Protocols
{
    /// <summary>
    /// Parses a status line followed by a data block (a POP3 RETR or TOP reply).
    /// </summary>
    public interface IBlockResponseParser : IResponseParser
    {
        /// <summary>The data received so far.</summary>
        byte[] Data { get; }

        /// <summary>Forgets the data already handed on.</summary>
        void ResetData();
    }
}
