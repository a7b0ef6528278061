/*
 * Holds a Code, Message, Body, AnsFileName and nullable DocVer as public settable properties. A
 * parameterless constructor lets JsonConvert fill an instance from JSON.
 */
namespace Dravodor.JalmeZo.ExternalModules.EDI.Core.RcvDocOK
{
    class CommandRcvDocOKResult
    {
        private int _Code = -1;
        private string _Message = string.Empty;
        private string _Body = string.Empty;
        private string _AnsFileName = string.Empty;


        public CommandRcvDocOKResult()
        {
        }

        public int Code
        {
            get
            {
                return _Code;
            }

            set
            {
                _Code = value;
            }
        }

        public string Message
        {
            get
            {
                return _Message;
            }

            set
            {
                _Message = value;
            }
        }

        public string Body
        {
            get
            {
                return _Body;
            }

            set
            {
                _Body = value;
            }
        }

        public string AnsFileName
        {
            get
            {
                return _AnsFileName;
            }

            set
            {
                _AnsFileName = value;
            }
        }

        /// <summary>
        /// Unlike the other members, DocVer has no backing field and starts with no value, so an
        /// unassigned version reads as null rather than 0. Code starts at -1 and the strings start
        /// empty.
        /// </summary>
        public long? DocVer { get; set; }
    }
}
