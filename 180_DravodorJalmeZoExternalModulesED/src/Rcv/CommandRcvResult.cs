/*
 * Holds a Code, Message, HasMore flag, an array of Document objects and a nullable LastDocVer, all
 * as public settable properties. A parameterless constructor lets JsonConvert fill an instance
 * from JSON.
 */
namespace Dravodor.JalmeZo.ExternalModules.EDI.Core.Rcv
{
    class CommandRcvResult
    {
        private int _Code = -1;
        private string _Message = string.Empty;
        private bool _HasMore = false;
        /// <summary>
        /// Docs starts as null and LastDocVer has no value, so both need a null check. HasMore
        /// starts false and Code starts at -1.
        /// </summary>
        private Document[] _Docs = null;


        public CommandRcvResult()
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

        public bool HasMore
        {
            get
            {
                return this._HasMore;
            }

            set
            {
                this._HasMore = value;
            }
        }

        public Document[] Docs
        {
            get
            {
                return this._Docs;
            }

            set
            {
                this._Docs = value;
            }
        }

        public long? LastDocVer { get; set; }
    }
}
