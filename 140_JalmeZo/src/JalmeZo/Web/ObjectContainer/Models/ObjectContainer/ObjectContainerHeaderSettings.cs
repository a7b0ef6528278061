/*
 * Pairs one container's ObjectContainerSettings with its ObjectContainerColumnSettings as two
 * plain settable properties, with no logic of their own.
 */
#region Using Directives


#endregion

namespace JalmeZo.Web.ObjectContainer.Models.ObjectContainer
{
    public class ObjectContainerHeaderSettings
    {
        public ObjectContainerSettings ObjectContainerSettings
        {
            get;
            set;
        }

        public ObjectContainerColumnSettings ObjectContainerColumnSettings
        {
            get;
            set;
        }
    }
}
