using System;
using System.Text;

namespace Dravodor.FUIS.TimeSpanControl
{
    /// <summary>
    /// Klasse zum Targen des Typs
    /// </summary>
    public class TimeSpanEditType
    {
        #region Konstruktor
        /// <summary>
        /// Erzeugt einen neuen TimeSpanEditType
        /// </summary>
        /// <param name="timeSpanEditTypeEnum">Der Typ des TimeSpanEditType</param>
        public TimeSpanEditType(TimeSpanEditTypeEnum timeSpanEditTypeEnum)
        {
            Type = timeSpanEditTypeEnum;
        }
        #endregion

        /// <summary>
        /// Get/Set Type
        /// </summary>
        public TimeSpanEditTypeEnum Type { get; set; }

        /// <summary>
        /// Methode gibt den Text für den Type zurück
        /// </summary>
        /// <returns>Ransformierter Text</returns>
        public override string ToString()
        {
            // The display text is the resource entry keyed by the enum member name, so each member
            // needs a matching resource.
            string enumName = Enum.GetName(typeof(TimeSpanEditTypeEnum), Type);
            return Resource.ResourceManager.GetString(enumName);
        }

        #region Anpassungen
        /// <summary>
        /// Überschreibung von GetHashCode
        /// </summary>
        /// <returns>Ein Hashwert</returns>
        public override int GetHashCode()
        {
            // Equals and GetHashCode both use only Type. The combo box relies on this to find,
            // select and remove items through new instances.
            return Type.GetHashCode();
        }

        /// <summary>
        /// Überschreibung der Equalsmethode
        /// </summary>
        /// <param name="obj">Das zu vergleichende Objekt</param>
        /// <returns>True wenn beide Objekte gleich sind</returns>
        public override bool Equals(object obj)
        {
            TimeSpanEditType spanEditType = obj as TimeSpanEditType;
            // Any other object, including null, is unequal.
            if (spanEditType == null)
            {
                return false;
            }

            return Type == spanEditType.Type;
        }
        #endregion
    }
}
