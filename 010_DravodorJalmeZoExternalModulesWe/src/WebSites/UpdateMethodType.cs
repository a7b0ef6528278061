/*
 * Update strategies; explicit values keep stored numbers stable under reordering.
 */
namespace Dravodor.JalmeZo.ExternalModules.WebXsp.WebSites
{
	public enum UpdateMethodType
	{
		Update = 0,
		DeleteAllAndUpdate = 1,
		None = 2
	}
}
