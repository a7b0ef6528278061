/*
 * Supplies fixed identifiers for controllable objects: the category OID and name, and for each
 * attribute a display name paired with a property tag. Nothing here reads or writes objects. Each
 * nested class sets up its static values once, when it is first accessed, and other code picks
 * them up by name.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Controllable.Schema
{
    public class Controllable
    {
        public class Category
        {
            /// <summary>
            /// Parsed during type initialization of Category, so a malformed string would surface
            /// as a TypeInitializationException on first access to Category, not at startup.
            /// </summary>
            public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("0000000438FD1C226CFC46628DA836900CE703D0");
            public const string Name = "JalmeZo.Business logic.Controllable object";
        }

        /// <summary>
        /// Each nested class pairs a Name with a Tag built from a 32-bit value by
        /// PropertyTag.FromUInt32. Names are const, so their text is compiled into any code that
        /// uses them, and editing one means rebuilding that code.
        /// </summary>
        public class Attributes
        {
            public class Control
            {
                public const string Name = "Control";//Контроль
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x507A0F00);
            }

            public class SupervisoryPerson
            {
                public const string Name = "Supervisory person"; //Ответсвенный за исполнения
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x504A0F00);
            }

            public class PlannedDateOfExecution
            {
                public const string Name = "Planned date of execution";//Срок исполнения
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x7F5A0040);
            }

            public class ActualDateOfExecution
            {
                public const string Name = "Actual date of execution";
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x7F5B0040);
            }

            public class InformationAboutTransferenceOfTerms
            {
                public const string Name = "Information about transference of terms";//Информация о переносах сроков
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x7FF0001E);
            }

            public class AdvancedDateOfExecution
            {
                public const string Name = "Intermediate date of execution";//Промежуточные сроки исполнения
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x7FFB0040);
            }

            public class MotionOfExecution
            {
                public const string Name = "Motion of execution";
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x5030001E);
            }

            public class GroundsForRemovalFromControl
            {
                public const string Name = "Grounds for a removal from control"; //Основания для снятия с контроля
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x7647001E);
            }

            /// <summary>
            /// This is not the top-level StateOfExecution class in this namespace, which holds the
            /// Full and Partly OIDs; this one only carries the attribute's name and tag.
            /// </summary>
            public class StateOfExecution
            {
                public const string Name = "State of execution";
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x7ECF0F00);//2127499008
            }

            public class ControlInFolder
            {
                public const string Name = "ControlInFolder";
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x502B0F00);
            }
        }
    }
}
