// Stand-in for DDay.iCal.iCalObject of the DDay.iCal library, written from its callers (parts 037, 167):
// the common base of the calendar and its components, passed as a new event's parent and to RemoveChild.
namespace DDay.iCal
{
    public abstract class iCalObject
    {
    }
}
