using System.Globalization;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.FullDataIndex
{
    /// <summary>
    /// Control of the full-text index: its locale and the population of the index.
    /// </summary>
    public interface IFullDataIndexProvider2
    {
        void ChangeFullTextIndexLocale(CultureInfo ci);

        void StopIndexPopulation();

        void StartIndexPopulation();
    }
}
