using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace Scalper
{
    /// <summary>
    /// Saves and restores the column layout of a DataGridView: one entry per column, in the
    /// grid's column order, formatted as name, display index, width and visibility. For example,
    /// "PRICE,2,50,True".
    /// </summary>
    public class DataGridViewColumnSelector
    {
        private readonly DataGridView grid;

        public DataGridViewColumnSelector(DataGridView grid)
        {
            this.grid = grid;
        }

        public StringCollection GetColumnState()
        {
            StringCollection state = new StringCollection();
            foreach (DataGridViewColumn column in grid.Columns)
            {
                state.Add(string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3}", column.Name, column.DisplayIndex, column.Width, column.Visible));
            }
            return state;
        }

        /// <summary>
        /// Entries are applied in ascending display index, so setting one index does not shift a
        /// column that was already placed. Entries naming no column of the grid are skipped.
        /// </summary>
        public void RestoreColumnState(StringCollection state)
        {
            var entries = state.Cast<string>()
                .Select(entry => entry.Split(','))
                .Where(parts => parts.Length == 4 && grid.Columns.Contains(parts[0]))
                .OrderBy(parts => int.Parse(parts[1], CultureInfo.InvariantCulture));
            foreach (string[] parts in entries)
            {
                DataGridViewColumn column = grid.Columns[parts[0]];
                int index = int.Parse(parts[1], CultureInfo.InvariantCulture);
                column.DisplayIndex = index;
                // Mono only re-sorts by display index, so a column of lower Index that holds this
                // index stays in front: it is sent past the end, after every placed column.
                if (column.DisplayIndex != index)
                    grid.Columns.Cast<DataGridViewColumn>().First(c => c.DisplayIndex == index).DisplayIndex = grid.Columns.Count;
                column.Width = int.Parse(parts[2], CultureInfo.InvariantCulture);
                column.Visible = bool.Parse(parts[3]);
            }
        }
    }
}
