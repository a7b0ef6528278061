/*
 * Turns an ErrorCode into display text taken from the localized resources, with one resource
 * string for each listed code; the method is static and keeps no state.
 */
using System;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components
{
    public class ErrorCodeUIHelper
    {
        //Возвращает строку описания кода ошибки
        public static string GetDescriptionForErrorCode(ErrorCode code)
        {
            // A code with no case below keeps this default, so an unlisted code yields its enum
            // member name instead of a resource text.
            string result = code.ToString();
            
            switch (code)
            {
                case ErrorCode.Success:
                    result = Resources.ErrorCode_Success;
                    break;
                case ErrorCode.Exception:
                    result = Resources.ErrorCode_Exception;
                    break;
                case ErrorCode.NoRightsForSendTaskFromAnotherUser:
                    result = Resources.ErrorCode_NoRightsForSendTaskFromAnotherUser;
                    break;
                case ErrorCode.NoExecutor:
                    result = Resources.ErrorCode_NoExecutor;
                    break;
                case ErrorCode.NoPlannedExecutionDate:
                    result = Resources.ErrorCode_NoPlannedExecutionDate;
                    break;
                case ErrorCode.NoSubject:
                    result = Resources.ErrorCode_NoSubject;
                    break;
                case ErrorCode.NoTaskType:
                    result = Resources.ErrorCode_NoTaskType;
                    break;
            }

            return result;
        }
    }
}
