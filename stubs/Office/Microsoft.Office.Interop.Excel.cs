// Stand-in for the Excel interop assembly: only the members the add-in calls, under their real names.
// The Excel stand-in program (stubs/ExcelHost) implements them over its worksheet grid.
using System.Collections;

namespace Microsoft.Office.Interop.Excel
{
    public interface _Application
    {
        /// <summary>The selected cells as a Range, or null when no cells are selected.</summary>
        object Selection { get; }
        Range ActiveCell { get; }
    }

    /// <summary>Cells of the sheet; enumerating it gives one Range a cell, row by row.</summary>
    public interface Range : IEnumerable
    {
        Range Cells { get; }
        object Value2 { get; set; }
        Range get_Offset(object RowOffset, object ColumnOffset);
    }
}
