/*
 * A serializable IScriptExecutionContext whose members all throw NotSupportedException, so it can
 * never be read, written or enumerated.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Dravodor.JalmeZo.ApplicationServer.Scripting
{
	[Serializable]
	public class SerializableScriptContex
		: IScriptExecutionContext
	{
		public object GetContextValue(string key)
		{
			throw new NotSupportedException();
		}

		public void SetContextValue(string key, object value)
		{
			throw new NotSupportedException();
		}

		public IEnumerator GetEnumerator()
		{
			throw new NotSupportedException();
		}
	}
}
