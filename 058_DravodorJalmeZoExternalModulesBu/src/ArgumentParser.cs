/*
 * Turns command-line tokens into settings: the constructor walks the array and, for each
 * recognised key, either sets a flag or calls _GetArgumentValue, which collects the tokens after
 * the key and moves the shared index past them. Unknown tokens are skipped, and a setting whose
 * key is absent keeps null or false.
 */
using System;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.OCRHost
{
    internal class ArgumentParser
    {
        private static string[] ArgsKeys = new string[]
            {
                "-path",
                "-ext",
                "-pathRes",
                "-langs",
                "-inOneFile",
                "-tessengine"
            };

        public string FilesPath { get; private set; }
        public string ResultFileExtension { get; private set; }
        public string ResultFilesPath { get; private set; }
        public string Languages { get; private set; }

        public bool InOneFile { get; private set; }

        public bool TesseractEngine { get; private set; }

        /// <summary>
        /// On entry index is at a key; on return it is at the last token consumed, so the caller's
        /// i++ lands on the next key. Tokens up to the next known key (case ignored) or the end are
        /// joined with single spaces, e.g. -langs Ukrainian, Russian gives "Ukrainian, Russian"; a
        /// key followed directly by another key gives an empty string, and a key that is the last
        /// token throws.
        /// </summary>
        private String _GetArgumentValue(String[] args, ref int index)
        {
            if (index >= args.Length - 1)
                throw new System.ApplicationException(string.Format("No parameters", args[index]));
            string result = string.Empty;

            Dictionary<String, Object> argsKeysDic = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < ArgsKeys.Length; i++)
                argsKeysDic[ArgsKeys[i]] = null;

            do
            {
                if (args.Length <= index + 1)
                    return result;
                if (argsKeysDic.ContainsKey(args[index + 1]))
                    return result;
                index++;
                if (!string.IsNullOrEmpty(result))
                    result += " ";
                result += args[index];
            } while (index < args.Length);

            return result;
        }

        public ArgumentParser(String[] arguments)
        {
            for (int i = 0; i < arguments.Length; i++)
            {
                String arg = arguments[i];

                // Matching here is case-sensitive while the key lookup above is not, so "-PATH"
                // ends the previous value but is itself ignored.
                switch (arg)
                {
                    case "-path":
                        FilesPath = _GetArgumentValue(arguments, ref i);
                        break;
                    case "-ext":
                        ResultFileExtension = _GetArgumentValue(arguments, ref i);
                        break;
                    case "-pathRes":
                        ResultFilesPath = _GetArgumentValue(arguments, ref i);
                        break;
                    case "-langs":
                        Languages = _GetArgumentValue(arguments, ref i);
                        break;
                    case "-inOneFile":
                        InOneFile = true;
                        break;
                    case "-tessengine":
                        Boolean res;
                        // Only text that Boolean.TryParse accepts, such as "true" or "False",
                        // changes the setting; anything else leaves it false.
                        if (Boolean.TryParse(_GetArgumentValue(arguments, ref i), out res))
                            TesseractEngine = res;
                        break;
                }
            }
        }

    }
}
