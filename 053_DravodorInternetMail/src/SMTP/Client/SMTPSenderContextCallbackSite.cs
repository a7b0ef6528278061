/*
 * Collapses one context's per-recipient results to one per address (case-insensitive) and
 * completes that context's AsyncResult with them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dravodor.InternetMail.SMTP.Client
{
    internal class SMTPSenderContextCallbackSite
    {
        public SMTPSenderContextCallbackSite(AsyncResult result)
        {
            this._Result = result;
        }

        /// <summary>
        /// A later result replaces an earlier one unless the earlier is KO. For example, [a
        /// Success, A KO, a Success] keeps the KO.
        /// </summary>
        public void SendCompleted( SendResult[] results )
        {
            // Дубликаты SendResult
            Dictionary<string, SendResult> uniqueSendResults = new Dictionary<string, SendResult>(StringComparer.InvariantCultureIgnoreCase);
            foreach (SendResult result in results)
            {
                SendResult findedResult;
                if (!uniqueSendResults.TryGetValue(result.To, out findedResult) || findedResult.StatusCode != Mail.StatusEnum.KO)
                {
                    uniqueSendResults[result.To] = result;
                }
            }
            this._Result.SendResult = uniqueSendResults.Values.ToArray();

            this._Result.CallCallback();
        }

        #region Field
        private AsyncResult _Result;
        #endregion
    }
}
