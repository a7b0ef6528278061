/*
 * Holds a Code, Message, Body and an array of Signs strings in settable properties backed by
 * private fields. The public parameterless constructor and setters let JsonConvert populate an
 * instance.
 */
namespace Dravodor.JalmeZo.ExternalModules.EDI.Core.P7sFromSign
{
    class CommandP7sFromSignResult
    {
        private int _Code = -1;
        private string _Message = string.Empty;
        private string _Body = string.Empty;
        /// <summary>
        /// Code starts at -1 and Body at empty, while Signs starts as null, not an empty array, so
        /// readers must check it for null before iterating.
        /// </summary>
        private string[] _Signs = null;


        public CommandP7sFromSignResult()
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

        public string[] Signs
        {
            get
            {
                return this._Signs;
            }

            set
            {
                this._Signs = value;
            }
        }
    }
}
