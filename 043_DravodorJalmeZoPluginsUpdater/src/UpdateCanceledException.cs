/*
 * Thrown when the cancel flag is seen; UpdatePerform catches it, rolls back and returns false.
 */
using System;

namespace Dravodor.JalmeZo.PluginsUpdater
{
    public class UpdateCanceledException : Exception
    {
        public UpdateCanceledException() { }
        public UpdateCanceledException(String message) : base(message) { }
        public UpdateCanceledException(String message, Exception innerException) : base(message, innerException) { }
    }
}
