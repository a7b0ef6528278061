/*
 * Reads an integer array from a UTF-8 XML stream. The static Deserialize builds a new
 * XmlSerializer on each call and leaves the stream open, since the reader is not disposed.
 */
using System.Xml.Serialization;
using System.IO;

namespace Dravodor.GalviNor.Provider.FPKProcessor
{
	public class LibraryAndPlugins
	{
		public int[] PluginsCount
		{
			get;
			set;
		}
		public static Dravodor.GalviNor.Provider.FPKProcessor.LibraryAndPlugins Deserialize(System.IO.Stream stream)
		{
			System.IO.StreamReader reader = new System.IO.StreamReader(stream, System.Text.Encoding.UTF8);
			Dravodor.GalviNor.Provider.FPKProcessor.LibraryAndPlugins ret = (Dravodor.GalviNor.Provider.FPKProcessor.LibraryAndPlugins)new System.Xml.Serialization.XmlSerializer(typeof(Dravodor.GalviNor.Provider.FPKProcessor.LibraryAndPlugins)).Deserialize(reader);
			return ret;
		}
	}
}
