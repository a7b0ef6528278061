/*
 * Query node holding an operation sign and a time interval. For XML, Interval is ignored and
 * IntervalTicks carries it as a long, and both properties read and write the same TimeSpan.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.LockUI.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ThreadManagement;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature;
using System.Xml.Serialization;


namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom
{
	[Serializable]
	public class NDaysExpression : Expression
	{
		public NDaysExpression()
		{
			
		}
		
		
		public NDaysExpression(OperationSign operation, TimeSpan interval)
		{
			Operation	=	operation;
			Interval	=	interval;
		}
		
		
		public OperationSign Operation
		{
			get;
			set;
		}
		

		/// <summary>
		/// Round-trips exactly: one day is 864,000,000,000 ticks, written out here and rebuilt by
		/// new TimeSpan(value).
		/// </summary>
		public long IntervalTicks
		{
			get
			{
				return Interval.Ticks;
			}
			
			set
			{
				Interval	=	new TimeSpan	(value);
			}
		}
		
		
		[XmlIgnore]
		public TimeSpan Interval
		{
			get;
			set;
		}
		
	}
}
