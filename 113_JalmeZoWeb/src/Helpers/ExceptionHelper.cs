using System;
using omg.org.CORBA;
using DSA;

namespace JalmeZo.Web.Helpers
{
	public class ExceptionHelper
	{
		/// <summary>
		/// Vrati true ak OMG vynimka je servera
		/// </summary>
		/// <param name="ex"></param>
		/// <returns></returns>
		public static bool IsCominicationException(Exception ex) {
			// Checks the exception and its direct inner exception, but maintenance mode is matched
			// only as the inner exception.
			return ex.InnerException is OBJECT_NOT_EXIST || ex is OBJECT_NOT_EXIST 
				|| ex.InnerException is COMM_FAILURE || ex is COMM_FAILURE
				|| ex.InnerException is ServerIsInMaintainceMode;
		}
	}
}
