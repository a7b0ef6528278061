using System.Collections.Generic;
using Dravodor.InternetMail.Authentication;
using Dravodor.InternetMail.Protocols;

namespace Dravodor.InternetMail.POP3.Client
{
    /// <summary>
    /// The client side of a POP3 session, as Pop3ClientBase drives it.
    /// </summary>
    public abstract class IPop3ClientSession : NetworkSessionBase
    {
        public abstract string Hostname { get; set; }

        /// <summary>The current state is First; states to come follow it.</summary>
        public abstract LinkedList<Pop3ClientState> States { get; set; }

        public abstract Dictionary<string, object> CustomData { get; }

        public abstract IResponseParser SingleLineParser { get; }

        public abstract IMultiLineResponseParser MultiLineParser { get; }

        public abstract IBlockResponseParser BlockParser { get; }

        /// <summary>The LOGIN-DELAY the server announced, in seconds.</summary>
        public abstract int OptionLoginDelay { get; set; }

        public abstract AuthenticationType AuthenticationType { get; }

        public abstract void ResetOptions();

        public abstract void SetOptionSupported(Pop3ClientOptions option);

        public abstract bool GetOptionSupported(Pop3ClientOptions option);

        public abstract void SetOptionUnsupported(Pop3ClientOptions option);

        public abstract int GetOptionValue(Pop3ClientOptions option);

        public abstract void CompleteAuthentification();
    }
}
