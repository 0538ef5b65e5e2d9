/*
 * Reads tide.xls through OpenTideFile.GetExcelData and checks that the table keyed Sheet1$ takes
 * its column names from the first row, has three data rows, and keeps cell types: a string time
 * and double values.
 */
using System.Data;
using Xunit;
using 函数库;

namespace tests
{
    public class GetExcelDataTests
    {
        [Fact]
        public void GetExcelData_reads_Sheet1_with_its_first_row_as_column_names()
        {
            DataTable table = OpenTideFile.GetExcelData("tide.xls", 0).Tables["Sheet1$"];

            Assert.Equal(new[] { "时间", "潮高", "温度" },
                new[] { table.Columns[0].ColumnName, table.Columns[1].ColumnName, table.Columns[2].ColumnName });
            Assert.Equal(3, table.Rows.Count);
            Assert.Equal(new object[] { "2011-08-12 09:00", 130.0, 25.3 }, table.Rows[1].ItemArray);
        }
    }
}
