/*
 * Reads, writes, compares and completes connection strings made of key=value pairs separated by
 * semicolons. Every operation goes through the private parser, which yields a StringDictionary.
 * Keys therefore match regardless of case, and they come back lowercased when enumerated, which is
 * how Compile writes them. Inside values the characters $, ; and = carry a leading $, as
 * EscapeSymbols.Normalize writes them and the parser reads them back. The nested holder and
 * comparer give connection strings an identity for dictionary keys that leaves out the password
 * and any other chosen keys.
 */
using System;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using System.Collections;
using System.Collections.Specialized;

using Properties = Dravodor.JalmeZo.ApplicationServer.Connection.Properties;

namespace Dravodor.JalmeZo.ApplicationServer.Connection
{
    public class ConnectionString
    {
        const string _ACCESS_ROOT_SUFFIX = "/AccessRoot";
        
        /// <summary>
        /// Compares connection strings
        /// </summary>
        /// <param name="connectionString1">Connection string 1</param>
        /// <param name="connectionString2">Connection string 2</param>
        /// <param name="ignoredKeys">Connection string section keys to ignore (e.x. "Password")</param>
        public static int Compare(string connectionString1, string connectionString2, params string[] ignoredKeys)
        {
            Dictionary<string, object> ignoredKeyDictionary = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

            if (ignoredKeys != null)
                foreach (string key in ignoredKeys)
                    ignoredKeyDictionary[key] = null;

            StringDictionary dictionary1 = Parse(connectionString1);
            StringDictionary dictionary2 = Parse(connectionString2);

            // Without ignored keys, a different number of pairs decides at once: the string with
            // fewer pairs sorts first.
            if ((ignoredKeyDictionary.Count == 0) && (dictionary1.Count != dictionary2.Count))
            {
                if (dictionary1.Count < dictionary2.Count)
                    return -1;

                return 1;
            }

            // Union of both key sets minus the ignored keys. Example: with Password ignored,
            // Login=x;Password=p and Login=x both reach this point, only login is compared, and
            // the result is 0.
            Dictionary<string, object> supportedKeys = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

            foreach (DictionaryEntry entry in dictionary1)
            {
                string key = (string)entry.Key;

                if (ignoredKeyDictionary.ContainsKey(key) == false)
                    supportedKeys[key] = null;
            }

            foreach (DictionaryEntry entry in dictionary2)
            {
                string key = (string)entry.Key;

                if (ignoredKeyDictionary.ContainsKey(key) == false)
                    supportedKeys[key] = null;
            }

            foreach (KeyValuePair<string, object> entry in supportedKeys)
            {
                bool d1HasKey = dictionary1.ContainsKey(entry.Key);
                bool d2HasKey = dictionary2.ContainsKey(entry.Key);

                // A key missing from the first string makes it sort first; a key missing from the
                // second makes it sort last.
                if (d1HasKey == false)
                    return -1;
                else if (d2HasKey == false)
                    return 1;

                string v1 = dictionary1[entry.Key];
                string v2 = dictionary2[entry.Key];
                // Values compare by the current culture and with case, so Login=A and Login=a are
                // not equal.
                int res = string.Compare(v1, v2);

                if (res != 0)
                    return res;
            }

            return 0;
        }

        /// <summary>
        /// Throws ArgumentException when the string is null or empty, or when it yields no pairs.
        /// </summary>
        public static StringDictionary Parse(string connectionString)
        {
            return new ConnectionStringParser(connectionString).ParsedResult;
        }

        /// <summary>
        /// Returns null when the key is absent; the key matches regardless of case.
        /// </summary>
        public static string GetKeyValue(string connectionString, string key)
        {
            return Parse(connectionString)[key];
        }

        /// <summary>
        /// Writes each pair as key=value; with keys and values exactly as stored, then drops the
        /// trailing semicolon; an empty dictionary gives an empty string.
        /// </summary>
        public static string Compile(StringDictionary dictionary)
        {
            StringBuilder sb = new StringBuilder();

            foreach (DictionaryEntry entry in dictionary)
            {
                sb.AppendFormat("{0}={1};", entry.Key, entry.Value);
            }

            return sb.ToString().TrimEnd(';');
        }

        /// <summary>
        /// Pairs from b override those in a with the same key: merging Login=x;URL=u with Login=y
        /// gives a string holding login=y and url=u.
        /// </summary>
        public static string Merge(string a, string b)
        {
            StringDictionary dictionary = Parse(a);

            foreach (DictionaryEntry entry in Parse(b))
            {
                dictionary[(string)entry.Key] = (string)entry.Value;
            }

            return Compile(dictionary);
        }

        /// <summary>
        /// Returns nothing; its only effect is to let the parser's ArgumentException through.
        /// </summary>
        public static void Validate(string connectionString)
        {
            Parse(connectionString);
        }

        public static bool IsValid(string connectionString)
        {
            try
            {
                Validate(connectionString);
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Turns a bare server address into a full URL pair; null, empty or already parseable input
        /// comes back unchanged. Example: server cannot be parsed and has no scheme or colon, so it
        /// becomes server:11301, then corbaloc::1.2@server:11301, then gains /AccessRoot and the
        /// url= key.
        /// </summary>
        public static string ComplementConnectionString(string incompleteString)
        {
            if (string.IsNullOrEmpty(incompleteString) || IsValid(incompleteString))
                return incompleteString;

            if (!incompleteString.StartsWith("tcp://", StringComparison.InvariantCultureIgnoreCase)
            && !incompleteString.StartsWith("iiop://", StringComparison.InvariantCultureIgnoreCase)
            && !incompleteString.StartsWith("iiop-ssl://", StringComparison.InvariantCultureIgnoreCase)
            && !incompleteString.StartsWith("corbaloc", StringComparison.InvariantCultureIgnoreCase))
            {
                // The colon test only detects an existing port; a host that already has one keeps
                // it.
                if (incompleteString.IndexOf(":") == -1)
                    incompleteString += ":" + (+11301).ToString();

                incompleteString = incompleteString.Insert(0, "corbaloc::1.2@");
            }

            if (!incompleteString.EndsWith(_ACCESS_ROOT_SUFFIX))
                incompleteString += _ACCESS_ROOT_SUFFIX;

            incompleteString = CommonKeys.URL.ToLower() + "=" + incompleteString;

            return incompleteString;
        }

        /// <summary>
        /// Needs the AuthenticationAlgorithm key. The registered algorithm edits the parsed pairs
        /// in place, and the edited pairs are compiled back with lowercased keys.
        /// </summary>
        public static string HideCredentials(string connectionString)
        {
            StringDictionary parts = ConnectionString.Parse(connectionString);
            string authenticationAlgorithm = parts[CommonKeys.AuthenticationAlgorithm];

            if (string.IsNullOrEmpty(authenticationAlgorithm))
                throw new ArgumentException(Properties.LocalizableResources.AuthenticationAlgorithmNotSpecified, "connectionString");

            AuthenticationAlgorithms.Registry.Get(authenticationAlgorithm).HideCredentials(parts);

            return Compile(parts);
        }

        /// <summary>
        /// Holds login information
        /// </summary>
        public class ConnectionStringHolder
        {
            string _AuthenticationAlgorithm;
            string _Login;
            string _URL;
            string _ActAsLogin;

            /// <summary>
            /// Only the algorithm, login, URL and act-as login form the identity. A password or any
            /// other key plays no part, and a missing key counts as empty.
            /// </summary>
            public ConnectionStringHolder(string connectionString)
            {
                StringDictionary parts = ConnectionString.Parse(connectionString);

                _AuthenticationAlgorithm = parts["AuthenticationAlgorithm"];

                if (_AuthenticationAlgorithm == null)
                    _AuthenticationAlgorithm = string.Empty;

                _Login = parts["Login"];

                if (_Login == null)
                    _Login = string.Empty;

                _URL = parts["URL"];

                if (_URL == null)
                    _URL = string.Empty;

                _ActAsLogin = parts["ActAsLogin"];

                if (_ActAsLogin == null)
                    _ActAsLogin = string.Empty;
            }

            public override int GetHashCode()
            {
                StringComparer comparer = StringComparer.CurrentCultureIgnoreCase;

                return
                    comparer.GetHashCode(_AuthenticationAlgorithm) ^
                    comparer.GetHashCode(_Login) ^
                    comparer.GetHashCode(_URL) ^
                    comparer.GetHashCode(_ActAsLogin);
            }

            public override bool Equals(object obj)
            {
                ConnectionStringHolder right = obj as ConnectionStringHolder;

                if (right == null)
                    return false;

                // Every field compares without case, so Login=ADMIN and Login=admin give equal
                // holders.
                return
                    string.Compare(_AuthenticationAlgorithm, right._AuthenticationAlgorithm, true) == 0 &&
                    string.Compare(_Login, right._Login, true) == 0 &&
                    string.Compare(_URL, right._URL, true) == 0 &&
                    string.Compare(_ActAsLogin, right._ActAsLogin, true) == 0;
            }
        }

        public class EqualityComparer : IEqualityComparer<string>
        {
            List<string> _IgnoredKeys = new List<string>();

            /// <summary>
            /// Password and ServerDisplayName are always ignored, so strings that differ only in
            /// them are equal.
            /// </summary>
            public EqualityComparer()
            {
                _IgnoredKeys.Add(CommonKeys.Password);
                _IgnoredKeys.Add(CommonKeys.ServerDisplayName);
            }


            /// <summary>
            /// A null array makes AddRange throw; the two default keys are added after the caller's
            /// keys.
            /// </summary>
            public EqualityComparer(params string[] ignoredKeys)
            {
                _IgnoredKeys.AddRange(ignoredKeys);
                _IgnoredKeys.Add(CommonKeys.Password);
                _IgnoredKeys.Add(CommonKeys.ServerDisplayName);
            }

            public bool Equals(string x, string y)
            {
                return Compare(x, y, _IgnoredKeys.ToArray()) == 0;
            }

            /// <summary>
            /// Hashes the parsed pairs except the ignored keys, independent of their order, so
            /// strings that Equals finds equal hash alike.
            /// </summary>
            public int GetHashCode(string obj)
            {
                int hash = 0;

                foreach (DictionaryEntry entry in Parse(obj))
                {
                    string key = (string)entry.Key;

                    // Keys match without case here, as they do in Compare, so a key ignored there
                    // is also left out of the hash.
                    if (_IgnoredKeys.Contains(key, StringComparer.OrdinalIgnoreCase) == false)
                        hash ^= StringComparer.OrdinalIgnoreCase.GetHashCode(key) ^ StringComparer.CurrentCulture.GetHashCode((string)entry.Value);
                }

                return hash;
            }
        }

        /// <summary>
        /// Escape symbols
        /// </summary>
        public static class EscapeSymbols
        {
            /// <summary>
            /// Both fields are public and can be changed. Symbols takes the escape character's
            /// value only once, when the static constructor runs, so a later change to Escape does
            /// not reach it.
            /// </summary>
            public static char Escape = '$';

            public static Dictionary<char, Object> Symbols = new Dictionary<char, object>();

            static EscapeSymbols()
            {
                Symbols[Escape] = null;
                Symbols[';'] = null;
                Symbols['='] = null;
            }

            /// <summary>
            /// Puts the escape character before each $, ; and =. Example: a;b=$ becomes a$;b$=$$.
            /// Null, empty or whitespace-only input comes back unchanged.
            /// </summary>
            public static string Normalize(string value)
            {
                if (string.IsNullOrWhiteSpace(value))
                    return value;

                StringBuilder sb = new StringBuilder();

                for (int i = 0; i < value.Length; i++)
                {
                    char c = value[i];

                    if (Symbols.ContainsKey(c))
                        sb.Append(Escape);

                    sb.Append(c);
                }

                return sb.ToString();
            }
        }

        /// <summary>
        /// Parser
        /// </summary>
        private class ConnectionStringParser
        {
            string _ConnectionString;

            public ConnectionStringParser(string connectionString)
            {
                _ConnectionString = connectionString;
            }

            /// <summary>
            /// Scans once, collecting characters in a buffer: an unescaped = ends the key and an
            /// unescaped ; stores the pending pair. Example: Login=a$;b;URL=x gives login a;b and
            /// url x.
            /// </summary>
            public StringDictionary ParsedResult
            {
                get
                {
                    if (string.IsNullOrEmpty(_ConnectionString))
                        throw new ArgumentException(Resource.ConnectionStringIsEmptyError, "_ConnectionString");

                    StringDictionary dictionary = new StringDictionary();

                    // Without this trim, leading separators would produce an empty first key.
                    _ConnectionString = _ConnectionString.TrimStart(';', '=');

                    int cLen = _ConnectionString.Length;
                    StringBuilder sb = new StringBuilder();
                    string key = string.Empty;

                    for (int i = 0; i < cLen; i++)
                    {
                        char c = _ConnectionString[i];

                        // A $ that is not followed by $, ; or = stays literal, as does a $ at the
                        // very end.
                        if (c == EscapeSymbols.Escape)
                        {
                            if ((i + 1) >= cLen)
                            {
                                sb.Append(c);
                                break;
                            }

                            char nextChar = _ConnectionString[i + 1];

                            if (EscapeSymbols.Symbols.ContainsKey(nextChar))
                            {
                                sb.Append(nextChar);
                                i++;
                            }
                            else
                            {
                                sb.Append(c);
                            }
                        }
                        else if (c == '=')
                        {
                            // A second unescaped = inside a value starts the key over: a=b=c
                            // stores c under b.
                            key = sb.ToString();
                            sb = new StringBuilder();
                        }
                        else if (c == ';')
                        {
                            // A pair is stored even when no key was seen, under the empty key, so
                            // x; yields one pair; a repeated key keeps its last value.
                            dictionary[key] = sb.ToString();
                            key = string.Empty;
                            sb = new StringBuilder();
                        }
                        else
                        {
                            sb.Append(c);
                        }
                    }

                    // The last pair needs no closing ; but is kept only if it has a key, so a bare
                    // word with no = and no ; yields no pairs.
                    if (string.IsNullOrEmpty(key) == false)
                        dictionary[key] = sb.ToString();

                    if (dictionary.Count == 0)
                        throw new ArgumentException(Resource.ConnectionStringIsEmptyError, "_ConnectionString");

                    return dictionary;
                }
            }
        }

        /// <summary>
        /// Parsed keys match regardless of case, so these names find a key however it was spelled.
        /// </summary>
        public static class CommonKeys
        {
            public const string AuthenticationAlgorithm = "AuthenticationAlgorithm";
            public const string Login = "Login";
            public const string Password = "Password";
            public const string URL = "URL";
            public const string ServerDisplayName = "ServerDisplayName";
            public const string ActAsLogin = "ActAsLogin";
            public const string ClientAuthentication = "ClientAuthentication";
        }
    }
}
