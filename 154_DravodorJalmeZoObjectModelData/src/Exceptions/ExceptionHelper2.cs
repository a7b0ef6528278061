/*
 * Turns an exception into message text: access-denied exceptions get a message built from the
 * session and that exception by AccessDeniedMessageHelper, and any other exception is passed on to
 * the data-representation ExceptionHelper.
 */
using Dravodor.JalmeZo.ObjectModel.Data.AccessControl;
using SG = Dravodor.JalmeZo.ApplicationServer.AccessControl;
using SD = Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.ObjectModel.Data.Exceptions
{
    public class ExceptionHelper2
    {
        public static string GetExceptionMessage(System.Exception exception, IJalmeZoSession session)
        {
            if (exception is SG.AccessDenied)
            {
                AccessDeniedMessageHelper helper =
                    new AccessDeniedMessageHelper(session, exception as SG.AccessDenied);
                return helper.ErrorMessage;
            }
            return ObjectModel.DataRepresentation.Exceptions.ExceptionHelper.GetExceptionMessage(exception, session);
        }
    }
}
