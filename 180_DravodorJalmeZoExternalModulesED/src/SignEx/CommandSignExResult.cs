/*
 * Holds a Code, Message, Body, a File ImageBody and a string array of Attachments behind private
 * fields, with the same members and defaults as CommandSignResult. Public setters and a
 * parameterless constructor let JsonConvert fill an instance.
 */
namespace Dravodor.JalmeZo.ExternalModules.EDI.Core.SignEx
{
    class CommandSignExResult
    {
        private int _Code = -1;
        private string _Message = string.Empty;
        private string _Body = string.Empty;
        private File _ImageBody = null;
        /// <summary>
        /// Code starts at -1, Body at empty, and ImageBody and Attachments at null. A value never
        /// assigned keeps its default, so an unset Attachments must be null-checked before it is
        /// iterated.
        /// </summary>
        private string[] _Attachments = null;

        public CommandSignExResult()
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
