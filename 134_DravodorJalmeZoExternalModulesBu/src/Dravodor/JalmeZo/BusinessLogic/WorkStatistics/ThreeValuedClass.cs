/*
 * Serializable holder of three public, mutable values of independent types, all set by the
 * constructor.
 */
namespace Dravodor.JalmeZo.BusinessLogic.WorkStatistics
{
	[System.Serializable]
	internal class ThreeValuedClass<T1, T2, T3>
	{
		public ThreeValuedClass(T1 value1, T2 value2, T3 value3)
		{
			this.Value1 = value1;
			this.Value2 = value2;
			this.Value3 = value3;
		}

		public T1	Value1;
		public T2	Value2;
		public T3	Value3;
	}
}
