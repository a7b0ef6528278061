/*
 * Splits a command's argument text into name/value parameters by trying each given regex in order.
 * Each match is removed before the next expression runs. Whatever text is left is returned as one
 * extra "UNPARSED" parameter.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections;

namespace Dravodor.InternetMail.SMTP.Server.Parser
{
    internal class ParameterParser
    {
        public static Parameter[] Parse(string source, Regex[] expressions)
        {
            String line = source.Trim();

            ArrayList parameters = new ArrayList();

            foreach (Regex expression in expressions)
            {
                Match match = expression.Match(line);
                if (match.Success)
                {
                    // Every expression must define named groups "param" and "value"; only the name
                    // is trimmed.
                    parameters.Add(new Parameter(match.Result("${param}").Trim(), match.Result("${value}")));

                    // Replace removes every occurrence of the matched text, so later expressions
                    // see only the remainder.
                    line = line.Replace(match.ToString(), "").Trim();
                }
            }

            // For example, unmatched leftover "XYZ" becomes Parameter("UNPARSED", "XYZ").
            if (line.Trim().Length > 0)
            {
                parameters.Add(new Parameter("UNPARSED", line));
            }

            Parameter[] result = new Parameter[parameters.Count];
            parameters.CopyTo(result);

            return result;
        }
    }
}
