using System.Collections.Generic;

namespace Dravodor.GalviNor.RPCInvoke
{
    public partial class QueueManager
    {
        /// <summary>
        /// Result codes for a send report. Negative values are non-error states, and 100 means a
        /// lost connection.
        /// </summary>
        public enum ReportSendReportCode
        {
            TCPAPF_OK = 0,
            TCPAPF_ERROPEN = 1,                // Can'r open FPK file
            TCPAPF_ERRREAD = 2,                // Can'r read FPK file
            TCPAPF_ERRWROPEN = 3,              // Can'r open QUE file
            TCPAPF_ERRWRWRITE = 4,             // Can'r write QUE file
            TCPAPF_ERRWRRENAME = 5,            // Can'r Rename rename QUE file
            TCPAPF_ERRBREAK = 6,               // Transfer was interrupted
            TCPAPF_ERRCRC = 7,                 // Queue is lost
            TCPAPF_ERRWRREAD = 8,              // Cannot read the file QUE
            TCPAPF_ERRPRI = 9,                 // Severe error
            TCPAPF_ERRDUBL = 10,               // The file has been deleted by another process when uploading
            TCPAPF_ERRNODUBL = 11,             // The file has been deleted by another process when uploading,but we had a link to it in QUE - who uploaded it, will be responsible for clean up
            TCPAPF_DISCON = 100,               // Connection
            TCPAPF_LASYTOWORK = -1,            // Recorded "lay" Late { to upload
            TCPAPF_FILENOTFOUND = -2,          // File not found
            TCPAPF_INITIALFIXQUEUE = -3,       // Warming up queue (not yet synchronized)
        };
        public enum RegisterDirectionType
        {
            RegisterNew = 0,
            CheckExistance = 1
        }

        /// <summary>
        /// Returned when a message is already locked for sending.
        /// </summary>
        public enum GetMessageForSendErrorCode
        {
            Locked = -202
        }

        private static RPCConnection _RPCConnection = null;

        public static int LastError = 0;

        static QueueManager()
        {
            _RPCConnection = null;
            LastError = 0;
            _RPCConnection = null;
        }

        /// <summary>
        /// Hashes a null-terminated byte string by shifting four bits per character and folding the
        /// top nibble back in. The hash is zero for an empty string.
        /// </summary>
        static unsafe uint HASH_FROM_STR(sbyte* s)
        {
            uint l_nHash = 0;
            uint l_nHighest;
            for (; *s != 0; s++)
            {
                // Characters are signed bytes, so values above 127 wrap when cast to uint and add
                // large values.
                l_nHash = (l_nHash << 4) + (uint)*s;
                // Keeps the hash mixing within its top bits, e.g. a top nibble of 0x1 folds 0x10
                // into bits 4–7 and is then cleared.
                if ((l_nHighest = (l_nHash & 0xf0000000)) != 0)
                    l_nHash ^= (l_nHighest >> 24) ^ l_nHighest;
            }

            return l_nHash;
        }

        /// <summary>
        /// Passes a copy of boxName by reference, so any address the call writes back is not
        /// returned to the caller.
        /// </summary>
        public static int GetMessageForSend(string apfName, string boxName, ref string[] fpkFileNames)
        {
            string address = boxName;

            return GetMessageForSendEx(apfName, ref address, ref fpkFileNames);
        }

        public static int ReportSendEx(string apfName, string boxName, string[] fpkFileNames, ReportSendReportCode reportCode)
        {
            // Stays null when no file names are given, and null is passed on to ReportSend.
            string commaFpkFileNames = null;

            if (fpkFileNames != null && fpkFileNames.Length > 0)
            {
                // Joins the names with commas, e.g. {"a","b"} gives "a,b".
                EmailSupport.FillString(fpkFileNames, ref commaFpkFileNames, ',');
            }

            return ReportSend(apfName, boxName, commaFpkFileNames, reportCode);
        }
    }
}
