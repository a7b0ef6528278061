/*
 * Thrown by a version update callback to stop StartUpdate's update loop early. StartUpdate catches
 * it silently, so no final version is written in that run.
 */
using System;
using System.Runtime.Serialization;

namespace Dravodor.JalmeZo.ApplicationServer.VersionControl
{
	public class DefferedExecutionExeception : Exception
	{
		public DefferedExecutionExeception() { }

		public DefferedExecutionExeception(String message) : base(message) { }

		protected DefferedExecutionExeception(SerializationInfo info, StreamingContext context) : base(info, context) { }

		public DefferedExecutionExeception(String message, Exception innerException) : base(message, innerException) { }
	}
}
