using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation
{
    /// <summary>
    /// One selected object, with the container attribute it was selected through (null when it
    /// was not selected in a container).
    /// </summary>
    public class SelectedItem : ISelectedItem
    {
        public SelectedItem(IObjectHolder selectedObject, IAttributeDescriptionHolder containerAttribute = null)
        {
            Object = selectedObject;
            ContainerAttribute = containerAttribute;
        }

        public IObjectHolder Object { get; private set; }

        public IAttributeDescriptionHolder ContainerAttribute { get; private set; }
    }
}
