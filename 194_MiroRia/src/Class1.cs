/*
 * Declares an empty public class with no members.
 */
namespace MiroRia
{
public class Class1
{
}
}
