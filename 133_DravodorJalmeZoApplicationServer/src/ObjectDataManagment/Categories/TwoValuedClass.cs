/*
 * Holds a pair of values of two independent types in public mutable fields.
 */
namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories
{
  class TwoValuedClass<T1, T2>
  {
    public T1 Value1;
    public T2 Value2;
    public TwoValuedClass(T1 value1, T2 value2)
    {
      Value1 = value1;
      Value2 = value2;
    }
  }
}
