/*
 * Reports whether a TCP port is in use by trying to bind sockets to it. It first binds to the
 * wildcard address, then to each address of the local host name. Any SocketException means the
 * port is busy. Each socket is disposed right after the attempt, so the port is released again.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Утилиты
{
    internal static class СетевойПорт
    {
        public static bool Занят(int порт)
        {
            IPEndPoint конечнаяТочка = new IPEndPoint(IPAddress.Any, порт);
            using (Socket сокет = new Socket(конечнаяТочка.AddressFamily, SocketType.Stream, ProtocolType.Tcp))
            {
                try { сокет.Bind(конечнаяТочка); }
                catch (SocketException) { return true; }
            }

            // Binding to each resolved address, which may include IPv6 addresses, also covers
            // listeners on one specific address that the wildcard bind may not conflict with.
            IPAddress[] локальныеАдреса = Dns.GetHostAddresses(Dns.GetHostName());
            foreach (IPAddress локальныйАдрес in локальныеАдреса)
            {
                IPEndPoint конечнаяТочкаДляАдреса = new IPEndPoint(локальныйАдрес, порт);
                using (Socket сокет = new Socket(конечнаяТочкаДляАдреса.AddressFamily, SocketType.Stream, ProtocolType.Tcp))
                {
                    try { сокет.Bind(конечнаяТочкаДляАдреса); }
                    catch (SocketException) { return true; }
                }
            }

            return false;
        }
    }
}
