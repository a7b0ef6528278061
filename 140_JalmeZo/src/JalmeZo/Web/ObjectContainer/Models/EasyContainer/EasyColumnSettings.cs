/*
 * Holds the settings for one container column: its type, width, title, image and attribute text.
 * ToString shows image columns as "Image (image)" and all other columns by title.
 */
using DS;

namespace JalmeZo.Web.ObjectContainer.Models.EasyContainer
{
  public class EasyColumnSettings
  {
    public EasyColumnSettingsType Type { get; set; }
    public int Width { get; set; }
    public string Title { get; set; }
    public string Image { get; set; }
    public string Attributes { get; set; }

    public override string ToString()
    {
      if (Type == EasyColumnSettingsType.Image)
        return string.Format("Image ({0})", Image);
      return Title;
    }


  }

}
