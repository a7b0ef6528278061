/*
 * Describes one attachment read from XML: its full path and file name, content ID, rendering
 * position, media type and hidden flag.
 */
namespace Dravodor.GalviNor.Provider.FPKProcessor
{
	public class FPKAttachment
	{
		public string FullFileName
		{
			get;
			set;
		}
		public string FileName
		{
			get;
			set;
		}
		public string ContentId
		{
			get;
			set;
		}
		public string RenderingPosition
		{
			get;
			set;
		}
		public string MediaType
		{
			get;
			set;
		}
		public bool Hidden
		{
			get;
			set;
		}
	}
}
