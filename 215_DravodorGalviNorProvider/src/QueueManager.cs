/*
 * Holds one enum of report-send result codes with fixed integer values: zero, a run from 1 to 11,
 * a lone 100, and negatives from -1 to -3.
 */
namespace Dravodor.GalviNor.Provider
{
    public static class QueueManager
    {
        public enum ReportSendReportCode
        {
            TCPAPF_OK = 0,
            TCPAPF_ERROPEN = 1,
            TCPAPF_ERRREAD = 2,
            TCPAPF_ERRWROPEN = 3,
            TCPAPF_ERRWRWRITE = 4,
            TCPAPF_ERRWRRENAME = 5,
            TCPAPF_ERRBREAK = 6,
            TCPAPF_ERRCRC = 7,
            TCPAPF_ERRWRREAD = 8,
            TCPAPF_ERRPRI = 9,
            TCPAPF_ERRDUBL = 10,
            TCPAPF_ERRNODUBL = 11,

            TCPAPF_DISCON = 100,

            /// <summary>
            /// Negative values keep these three codes apart from zero and from every positive code.
            /// </summary>
            TCPAPF_LASYTOWORK = -1,
            TCPAPF_FILENOTFOUND = -2,
            TCPAPF_INITIALFIXQUEUE = -3
        } ;
    }
}
