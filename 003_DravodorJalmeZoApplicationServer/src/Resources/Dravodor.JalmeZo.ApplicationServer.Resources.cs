namespace Dravodor.JalmeZo.ApplicationServer.Resources
{
	  using Ch.Elca.Iiop.Idl;

	  
	  /// <summary> HelperInterface: IResourceManager </summary>
	  public interface IResourceManager {  
	    /// <summary> Proxied method: GetStream </summary>
	    Dravodor.JalmeZo.ApplicationServer.IO.StreamEx GetStream(string name); /// <summary> Proxied method: GetStream </summary>
	    /// <summary>
	    /// The overloads without cultureName leave the culture choice to the implementation. Pass
	    /// cultureName for a fixed culture.
	    /// </summary>
	    Dravodor.JalmeZo.ApplicationServer.IO.StreamEx GetStream(string name, string cultureName); /// <summary> Proxied method: GetString </summary>
	    string GetString(string name); /// <summary> Proxied method: GetString </summary>
	    string GetString(string name, string cultureName); /// <summary> Proxied method: GetStrings </summary>
	    /// <summary>
	    /// The result is a string[] for the names in the names array, in input order.
	    /// </summary>
	    string[] GetStrings(string[] names); /// <summary> Proxied method: GetStrings </summary>
	    string[] GetStrings(string[] names, string cultureName);
	  }
	  
}
