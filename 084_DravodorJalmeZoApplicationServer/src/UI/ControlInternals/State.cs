/*
 * A serializable record of the last connection choices: the server, authentication algorithm,
 * login and earlier logins.
 */
namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals
{
    [System.Serializable]
    internal class State
    {
        public object Server;
        public string AuthenticationAlgorithm;
        public string Login;
        public string[] LastLogins;
    }
}
