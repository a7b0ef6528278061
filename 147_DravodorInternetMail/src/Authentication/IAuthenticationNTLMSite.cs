namespace Dravodor.InternetMail.Authentication
{
    /// <summary>
    /// The protocol side of a server's NTLM exchange: it reads the client's tokens and sends the
    /// server's.
    /// </summary>
    public interface IAuthenticationNTLMSite
    {
        /// <summary>The next token from the client (waits for it).</summary>
        byte[] ReadData { get; }

        void WriteData(byte[] data, int offset, int count);
    }
}
