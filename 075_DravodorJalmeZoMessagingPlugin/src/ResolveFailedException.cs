/*
 * Exception type that adds no members of its own. Its three constructors pass the message and
 * inner exception straight to System.Exception.
 */
using System;

namespace Dravodor.JalmeZo.Messaging.Plugin
{
    /// <summary>
    /// Ошибка на уровне резолюции имен получателей.
    /// </summary>
    public class ResolveFailedException : Exception
    {
        public ResolveFailedException() { }

        public ResolveFailedException(string message) : base(message) { }

        public ResolveFailedException(string message, Exception innerException) : base(message, innerException) { }
    }
}
