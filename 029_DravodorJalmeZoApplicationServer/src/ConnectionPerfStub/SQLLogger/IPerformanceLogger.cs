/*
 * Contracts for disposable step loggers and for the hub that creates one per function name.
 */
using System;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.ConnectionPerfStub.SQLLogger
{
	public interface IPerformanceLogger : IDisposable
	{
		void LogStep(string logMessage);
	}

	public interface IPerformanceLoggerHub
	{
		IPerformanceLogger CreateLogger(string functionName);
	}
}
