/*
 * Checks, through reflection, the private layout comparison of CDataTransPro. It builds
 * column-description tables and expects a match only when every row agrees in name, type id and
 * length, in the same order and with the same count. Names are expected to match without regard to
 * case.
 */
using System.Data;
using Xunit;

namespace DataTrans.Tests
{
    /// <summary>
    /// The layout check that decides between the plain copy and the copy of the shared columns.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// Builds one row per column from the flat argument list, read in triples of name, byte
        /// type id and short length. For example, six arguments give two rows. A count not
        /// divisible by three reads past the array and throws IndexOutOfRangeException.
        /// </summary>
        private static DataTable Layout(params object[] cols)
        {
            DataTable table = new DataTable();
            table.Columns.Add("colname");
            table.Columns.Add("typeid", typeof(byte));
            table.Columns.Add("length", typeof(short));
            for (int i = 0; i < cols.Length; i += 3)
            {
                table.Rows.Add(cols[i], cols[i + 1], cols[i + 2]);
            }
            return table;
        }

        private static bool Same(DataTable source, DataTable target)
        {
            // Ui.Call finds the method by name even though it is private, and rethrows its inner
            // exception. The boxed result is unboxed to bool.
            return (bool)Ui.Call(new CDataTransPro(), "IsTableEqus", source, target);
        }

        [Fact]
        public void LayoutsMatchOnlyWithSameNamesTypesLengthsAndOrder()
        {
            DataTable source = Layout("item_no", (byte)167, (short)20, "price", (byte)108, (short)9);
            // Only the case of a name differs, which is expected to count as equal.
            Assert.True(Same(source, Layout("ITEM_NO", (byte)167, (short)20, "price", (byte)108, (short)9)));
            Assert.False(Same(source, Layout("item_no", (byte)167, (short)40, "price", (byte)108, (short)9)));
            Assert.False(Same(source, Layout("item_no", (byte)175, (short)20, "price", (byte)108, (short)9)));
            // The same two columns are given in swapped order, so order matters.
            Assert.False(Same(source, Layout("price", (byte)108, (short)9, "item_no", (byte)167, (short)20)));
            // An extra trailing column makes the layouts differ, even though the first two columns
            // match.
            Assert.False(Same(source, Layout("item_no", (byte)167, (short)20, "price", (byte)108, (short)9, "memo", (byte)167, (short)100)));
        }
    }
}
