/*
 * Serializable holder of two public, mutable values, both set by the constructor.
 */
namespace Dravodor.JalmeZo.BusinessLogic.WorkStatistics
{
	[System.Serializable]
	internal class TwoValuedClass<T1, T2>
	{
		public TwoValuedClass(T1 value1, T2 value2)
		{
			this.Value1 = value1;
			this.Value2 = value2;
		}

		public T1	Value1;
		public T2	Value2;
	}
}
