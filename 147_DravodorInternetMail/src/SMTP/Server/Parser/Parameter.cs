/*
 * Holds an immutable name/value pair of strings exactly as the constructor receives them, exposed
 * through read-only properties. Neither value is checked for null or empty.
 */
using Dravodor.InternetMail.Protocols;

namespace Dravodor.InternetMail.SMTP.Server.Parser
{
	#region Class Parameter
	/// <summary>
	/// Parameter
	/// </summary>
	internal class Parameter
	{
		#region Private Fields

		private readonly string _ParamName;
		private readonly string _ParamValue;

		#endregion


		#region Constructors

		public Parameter(string paramName, string paramValue)
		{
			_ParamName = paramName;
			_ParamValue = paramValue;
		}

		#endregion


		#region Properties

		public string ParamName
		{
			get
			{
				return _ParamName;
			}
		}

		public string ParamValue
		{
			get
			{
				return _ParamValue;
			}
		}

		#endregion
	}
	#endregion
}
