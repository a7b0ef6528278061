using System.IO;
using System.Xml.Serialization;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom;

using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.GroupedViews.Scheme;
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.GroupedViews
{
    /// <summary>
    /// Вспомогательный класс для сериализации/десериализации выражения для
    /// фильтрации
    /// </summary>
    public static class ExpressionLoader
    {
        /// <summary>
        /// Загружает выражение из атрибута выражения для фильтрации
        /// </summary>
        /// <param name="objectHolder">Оболочка объекта (объединённый вид)</param>
        /// <returns>Выражение для фильтрации. null - атрибут выражения для фильтрации отсутствует</returns>
        public static Expression Load(IObjectHolder objectHolder)
        {
            IObjectPropertyHolder exprAttr = objectHolder[GropedView.Attributes.Restriction.Tag];
            Expression expression;
            // A missing or non-existing attribute yields null rather than an empty expression, so
            // callers must handle null.
            if (exprAttr == null || !exprAttr.Exists)
            {                
                return null;
            }
            using (Stream stream = exprAttr.OpenStream(BinaryStreamAccessMode.Read, false))
            {
                // Uses the same serializer type as Save, so only XML written by Save is expected
                // here.
                XmlSerializer serializer = new XmlSerializer(typeof(Expression));
                expression = (Expression)serializer.Deserialize(stream);
            }
            return expression;
        }
        
        /// <summary>
        /// Сохраняет выражение в атрибут выражение для фильтрации
        /// </summary>
        /// <param name="objectHolder">Оболочка объекта (объединённый вид)</param>
        /// <param name="expression">Выражение для фильтрации</param>
        public static void Save(IObjectHolder objectHolder, Expression expression)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                XmlSerializer serializer = new XmlSerializer(typeof(Expression));
                serializer.Serialize(stream, expression);
                // MemoryStream.ToArray still returns the contents after Close, so closing before
                // taking the bytes loses nothing.
                stream.Close();
                // The whole attribute value is replaced with the new XML bytes.
                objectHolder[GropedView.Attributes.Restriction.Tag].BinaryValue = stream.ToArray();
            }
        }
    }
}
