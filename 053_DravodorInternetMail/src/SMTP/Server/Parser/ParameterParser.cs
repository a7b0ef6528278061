/*
 * Splits an SMTP command argument string into name/value pairs. Each regex is tried once, in
 * order, and must define the named groups param and value. Matched text is cut out of the working
 * string, and any leftover text comes back as a single parameter named UNPARSED.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;

namespace Dravodor.InternetMail.SMTP.Server.Parser
{
	class Parameter
	{
		private readonly string _ParamName ;
		private readonly string _ParamValue ;

		public Parameter(string paramName, string paramValue)
		{
			this._ParamName = paramName ;
			this._ParamValue = paramValue ;
		}

		public string ParamName
		{
			get
			{ return _ParamName ; }
		}

		public string ParamValue
		{
			get
			{ return _ParamValue ; }
		}
	}

	class ParameterParser
	{
		
		public static Parameter[] Parse(string source, Regex[] expressions)
		{
			string str = source.Trim(); 
			ArrayList list = new ArrayList();
			foreach ( Regex regex in expressions )
			{
				Match match = regex.Match(str);
				if ( match.Success )
				{
					list.Add(new Parameter(
						match.Result("${param}").Trim(),
						match.Result("${value}")));
					// Replace removes every occurrence of the matched text, not just the first,
					// and later regexes see only what remains.
					str = str.Replace(match.ToString(), "").Trim();
				}
			}
			// Leftover text that no regex matched is kept rather than dropped, so callers can
			// reject it.
			if ( str.Trim().Length > 0 )
				list.Add(new Parameter("UNPARSED", str));

			Parameter[] parameters = new Parameter[list.Count];
			list.CopyTo(parameters);
			return parameters;
		}
	}
}
