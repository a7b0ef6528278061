/*
 * Plain product record: an integer id, a name, category text and a decimal price.
 */
namespace JalmeZo.WebApi.Interfaces.Authorization
{
	public class ProductDescriptor
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public string Category { get; set; }
		public decimal Price { get; set; }
	}
}
