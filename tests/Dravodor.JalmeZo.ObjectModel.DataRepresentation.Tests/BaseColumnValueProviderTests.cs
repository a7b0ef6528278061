using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Xunit;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Tests
{
    public class BaseColumnValueProviderTests
    {
        [Fact]
        public void CellClickReachesTheWrappedCellClick()
        {
            var wrapped = new RecordingProvider();
            var provider = new BaseColumnValueProvider(null, wrapped);

            provider.CellClick(null, null, new DataGridViewCellEventArgs(1, 2));

            Assert.Equal(new[] { "CellClick" }, wrapped.Calls);
        }

        private class RecordingProvider : IColumnValueProvider
        {
            public readonly List<string> Calls = new List<string>();

            public void EditingControlShowing(DataGridViewEditingControlShowingEventArgs e) { Calls.Add("EditingControlShowing"); }
            public void CacheData(int firstRow, int lastRow, IObjectHolder[] cachedObjects) { Calls.Add("CacheData"); }
            public void CellContentClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e) { Calls.Add("CellContentClick"); }
            public void CellContentDoubleClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e) { Calls.Add("CellContentDoubleClick"); }
            public void CellValueCommited(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellValueEventArgs e) { Calls.Add("CellValueCommited"); }
            public void CellParsing(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellParsingEventArgs e) { Calls.Add("CellParsing"); }
            public void CellEndEdit(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e) { Calls.Add("CellEndEdit"); }
            public void CellBeginEdit(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellCancelEventArgs e) { Calls.Add("CellBeginEdit"); }
            public object QueryCellValue(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellValueEventArgs e) { Calls.Add("QueryCellValue"); return null; }
            public void CellClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e) { Calls.Add("CellClick"); }
            public void CellMouseMove(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellMouseEventArgs e) { Calls.Add("CellMouseMove"); }
            public void MouseMove(DataGridView dataGridView, MouseEventArgs e) { Calls.Add("MouseMove"); }
        }
    }
}
