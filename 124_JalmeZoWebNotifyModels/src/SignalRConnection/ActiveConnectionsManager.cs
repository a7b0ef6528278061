using System;
using System.Collections.Generic;
using System.Linq;

namespace JalmeZo.Web.Notify.Models.SignalRConnection {
    /// <summary>
    /// Клас для перевірки активності підключення клієнтів до SignalR
    /// Підключення може поривати декілька разів, наприклад при переходах по сторінках старий web-socket закриваєтьяся, а новий відкривається.
    /// При цьому в нас реалізований перехід по вкладних даних (commit-client) через web-socket, коли він закривається - блокуються всі елементи iei.
    /// </summary>
    public class ActiveConnectionsManager {
        /// <summary>
        /// Process-wide set shared by every notify object; ids compare case-insensitively, so ids
        /// differing only in case count as one connection.
        /// </summary>
        private static readonly HashSet<string> _ActiveConnections = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);


        /// <summary>
        /// Добавити нове підключення
        /// </summary>
        /// <param name="connectionId"></param>
        public static void AddConnection(string connectionId) {
            // Every access locks the set itself, because HashSet is not thread-safe and
            // connect/disconnect calls arrive on different threads.
            lock (_ActiveConnections) {
                if (!_ActiveConnections.Contains(connectionId)) {
                    _ActiveConnections.Add(connectionId);
                }
            }
        }


        /// <summary>
        /// Видаляємо підключення
        /// </summary>
        /// <param name="connectionId"></param>
        public static void RemoveConnection(string connectionId) {
            lock (_ActiveConnections) {
                // Removing an id that is not present is a no-op, so a repeated disconnect does no
                // harm.
                _ActiveConnections.Remove(connectionId);
            }
        }


        /// <summary>
        /// Перевіряємо чи підключення активне
        /// </summary>
        /// <param name="connectionsIds"></param>
        /// <returns></returns>
        public static bool[] IsConnectionsActive(string[] connectionsIds) {
            if (connectionsIds == null || connectionsIds.Length == 0) {
                return new bool[0];
            }
            // Result is index-aligned with the input: result[i] answers connectionsIds[i], and
            // callers rely on that pairing.
            var result = new bool[connectionsIds.Length];
            // One lock for the whole batch gives a consistent snapshot of all ids at once.
            lock (_ActiveConnections) {
                for (int i = 0; i < connectionsIds.Length; i++) {
                    result[i] = _ActiveConnections.Contains(connectionsIds[i]);
                }
            }

            return result;
        }
    }
}
