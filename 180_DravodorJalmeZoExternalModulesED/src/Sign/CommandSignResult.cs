/*
 * Holds a Code, Message, Body, a File ImageBody and a string array of Attachments behind private
 * fields. Public setters and a parameterless constructor let JsonConvert populate an instance. It
 * mirrors CommandSignExResult member for member.
 */
namespace Dravodor.JalmeZo.ExternalModules.EDI.Core.Sign
{
    class CommandSignResult
    {
        private int _Code = -1;
        private string _Message = string.Empty;
        private string _Body = string.Empty;
        private File _ImageBody = null;
        /// <summary>
        /// Code starts at -1 and Body at empty, but ImageBody and Attachments start null, so a
        /// result lacking them needs null checks before use.
        /// </summary>
        private string[] _Attachments = null;

        public CommandSignResult()
        {
        }

        public int Code
        {
            get
            {
                return this._Code;
            }

            set
            {
                this._Code = value;
            }
        }

        public string Message
        {
            get
            {
                return this._Message;
            }

            set
            {
                this._Message = value;
            }
        }

        public string Body
        {
            get
            {
                return this._Body;
            }

            set
            {
                this._Body = value;
            }
        }

        public File ImageBody
        {
            get
            {
                return this._ImageBody;
            }

            set
            {
                this._ImageBody = value;
            }
        }

        public string[] Attachments
        {
            get
            {
                return this._Attachments;
            }

            set
            {
                this._Attachments = value;
            }
        }
    }
}
