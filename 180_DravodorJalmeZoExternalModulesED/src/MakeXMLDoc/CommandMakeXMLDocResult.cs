/*
 * Holds a Code, Message, Body and Pdf with public setters and a public parameterless constructor,
 * the shape JsonConvert.DeserializeObject can fill. Unlike the input classes, it has no Serialize
 * method.
 */
namespace Dravodor.JalmeZo.ExternalModules.EDI.Core.MakeXMLDoc
{
    class CommandMakeXMLDocResult
    {
        /// <summary>
        /// Code starts at -1 and the strings start empty, so any value never assigned keeps these
        /// defaults.
        /// </summary>
        private int _Code = -1;
        private string _Message = string.Empty;
        private string _Body = string.Empty;
        private string _Pdf = string.Empty;


        public CommandMakeXMLDocResult()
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

        public string Pdf
        {
            get
            {
                return this._Pdf;
            }

            set
            {
                this._Pdf = value;
            }
        }
    }
}
