/*
 * Holds fixed string identifiers for four account actions: moving an account up or down, deleting
 * it, and opening it.
 */
namespace Dravodor.JalmeZo.Messaging.Plugin.Accounts
{
    public class ActionNames
    {
        public ActionNames()
        {
        }
        /// <summary>
        /// Only the two move values carry the "Action" prefix, so each string is used exactly as
        /// written here.
        /// </summary>
        public static readonly string MoveAccountUp = "ActionMoveAccountUp";
        public static readonly string MoveAccountDown = "ActionMoveAccountDown";
        public static readonly string DeleteAccount = "DeleteAccount";
        public static readonly string OpenAccount = "OpenAccount";

    }
}
