// 替身：Windows 的 Jet OLEDB 提供程序（Microsoft.Jet.OLEDB.4.0）在 Linux/Mono 上没有，
// 这里只写 OpenTideFile.GetExcelData 调用的成员，.xls 的读取交给 ExcelDataReader。
// 只在 Windows 以外编译（见 src/函数库.csproj），代替 System.Data 中的同名类型（警告 CS0436）。
using System.IO;
using System.Text.RegularExpressions;
using ExcelDataReader;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDisposable
    {
        private string s_file;
        internal Stream stream;

        public OleDbConnection(string connectionString)
        {
            // Only Data Source is read; the real class also parses and checks the provider.
            s_file = Regex.Match(connectionString, "Data Source=([^;]*)").Groups[1].Value;
        }

        public void Open()
        {
            stream = File.OpenRead(s_file);
        }

        public void Close()
        {
            if (stream != null)
                stream.Close();
        }

        public void Dispose()
        {
            Close();
        }
    }

    public class OleDbDataAdapter
    {
        private string s_sheet;
        private OleDbConnection conn;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            s_sheet = Regex.Match(selectCommandText, @"\[(.*)\$\]").Groups[1].Value;
            conn = selectConnection;
        }

        //按HDR=Yes读取工作表：第一行为列名，其余为行，单元格值保持原类型
        public int Fill(DataSet dataSet, string srcTable)
        {
            conn.stream.Position = 0;
            ExcelReaderConfiguration config = new ExcelReaderConfiguration();
            config.LeaveOpen = true;
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(conn.stream, config))
            {
                while (reader.Name != s_sheet)
                {
                    if (!reader.NextResult())
                        throw new ArgumentException("找不到工作表：" + s_sheet);
                }
                DataTable table = dataSet.Tables.Add(srcTable);
                // The first row always names the columns, whatever HDR says, and every column is
                // object; the real provider honors HDR and infers types.
                if (reader.Read())
                {
                    for (int i = 0; i < reader.FieldCount; i++)
                        table.Columns.Add(Convert.ToString(reader.GetValue(i)), typeof(object));
                }
                while (reader.Read())
                {
                    DataRow row = table.NewRow();
                    for (int i = 0; i < reader.FieldCount; i++)
                        row[i] = reader.GetValue(i) ?? DBNull.Value;
                    table.Rows.Add(row);
                }
                return table.Rows.Count;
            }
        }
    }
}
