/*
 * Carries one named file as two strings that start empty rather than null; Request wraps PDF
 * images and attachments in it when building Sign, SignEx, Send and SendAns parameters.
 */
namespace Dravodor.JalmeZo.ExternalModules.EDI.Core
{
    public class File
    {
        public File()
        {
        }

        private string _FileName = string.Empty;
        public string FileName
        {
            get
            {
                return _FileName;
            }
            set
            {
                _FileName = value;
            }
        }

        private string _Body = string.Empty;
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
    }
}
