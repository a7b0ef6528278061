using System;
using Ch.Elca.Iiop.Idl;
namespace Dravodor.JalmeZo.ApplicationServer.Managment.PluggableOption
{
    /// <summary>
    /// Интерфейс расширения с которым работает Постороняя компонента для оболочек ''JalmeZo''
    /// </summary>
    public interface IPluggableOption:IDisposable
    {

        /// <summary>
        /// Содержит наименование расширения
        /// </summary>
        string Name{get;}

        /// <summary>
        /// Содержит описание расширения
        /// </summary>
        string Description{get;}

        /// <summary>
        /// Содержит URL на расширение по которому можно сделать Navigate на Web - странице оболочки. Например:
        /// "stdescription.asp?guid={E3B76798-V072-58AD-A64A-31E327A25BE3}". URL формируется на базесостояния объекта "Стандарт". 
        /// </summary>
        string URL{get;}

        /// <summary>
        /// "Идентификатор расширения". Набор информации для определения ПК области ее выполнения.
        /// Строка с полями ID объектов, отделенными друг от друга символом "|".
        /// Поля: 
        /// -ServerURL – содержит строку одновременно идентифицирующую сервер программы 
        /// и приложение в адресуемом virtual root"e сервера (наприм."IIS://&lt;server&gt;/DRAVODOR.Fc.&lt;solution name&gt;"),
        /// -DMAnchetaObjectID – идентификатор объекта "Анкета";
        /// -DMStandardObjectID – идентификатор объекта "Стандарт";
        /// -DMDocumentObjectID – идентификатор объекта "Документ";
        /// -DMDocumentObjectID – идентификатор объекта "Источник информации"
        /// </summary>
        string ID{get;}

        /// <summary>
        /// Status of the extension application on the basis of which the extension will be executed
        /// </summary>
        PluggableOptionState Status{set;get;}

        /// <summary>
        /// Применяет расширение на объекте, с учетом параметров, установленных в Status, для объекта return
        /// </summary>
        void Apply();

        /// <summary>
        ///Удаляет приминение расширения на выбранном объекте, на базе состояния, возвращенного в Status
        /// </summary>
        void Remove();

    }

    /// <summary>
    /// Представляет состояние параметров расширения 
    /// </summary>
    [Flags]
    public enum PluggableOptionState
    {
        /// <summary>
        /// Unknown state
        /// </summary>
        Unspecified = 0,

        /// <summary>
        /// О инициировании процесса выполнения данного расширения для начального состояния объекта, выбранного в оболочке и ID которого передается в клиентскую компонентц первым (входной) аргументом.
        /// </summary>
        Applied = 1, //0x01

        /// <summary>
        /// Состояние "application (распространение) расширения не подлежит". Такое значение может быть установлено в случае, когда расширение выполняет специализированную функцию и для нее применение на след объекте не определено. Например, если расширение будет отображать перечень объектов и выбранны объект для обработки, то на него расширение не может быть примекно.
        /// </summary>
        NotApplied = 0x02, //0x02
    }

    /// <summary>
    /// This is an interface whith which any object that provides a component must work. The crown object  is instantiated when crown own section is set.
    /// </summary>
    public interface IPluggableOptionsManager:IDisposable
    {

        /// <summary>
        /// Collection of all registered IPluggableOption collection
        /// </summary>
        IPluggableOption[] GetOptions();

    }

}
