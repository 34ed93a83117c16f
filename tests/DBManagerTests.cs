/*
 * Exercises DBManager end to end over a SqlClient connection to a loopback server. xUnit makes a
 * new instance for each test, so each test gets its own connection and its own table name. The
 * first test covers plain statements, counts, typed column values, several result sets and named
 * tables. The second creates a stored procedure and calls it three ways. The third checks what
 * DBManager returns without a connection string, and that SQL errors surface as SqlException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Xunit;

namespace WELVILIA.Tests
{
    /// <summary>
    /// stubs/SqlServer(SQL Server 대용)에 루프백으로 붙는다: bash test.sh 가 먼저 띄운다.
    /// </summary>
    public class DBManagerTests
    {
        /// <summary>
        /// The port comes from WELVILIA_SQL_PORT when it is set, otherwise 1433, so a server on
        /// another port can be used without editing the test.
        /// </summary>
        private static readonly string m_strConnection = "Data Source=127.0.0.1," + (Environment.GetEnvironmentVariable("WELVILIA_SQL_PORT") ?? "1433") + ";User ID=sa;Password=welvilia";
        private readonly DBManager m_objDB = new DBManager(m_strConnection);
        /// <summary>
        /// Orders followed by 32 hex digits from a new GUID, so tests never share a table.
        /// </summary>
        private readonly string m_strTable = "Orders" + Guid.NewGuid().ToString("N");

        private static List<KeyValuePair<string, string>> Parameters(params string[] arrPairs)
        {
            List<KeyValuePair<string, string>> listParameters = new List<KeyValuePair<string, string>>();
            for (int i = 0; i < arrPairs.Length; i += 2)
            {
                listParameters.Add(new KeyValuePair<string, string>(arrPairs[i], arrPairs[i + 1]));
            }
            return listParameters;
        }

        [Fact]
        public void StatementsAndQueriesRun()
        {
            m_objDB.ExecuteNonQuery("CREATE TABLE " + m_strTable + " (Id INTEGER, Name NVARCHAR(50), Fee REAL, Memo TEXT)");
            m_objDB.ExecuteNonQuery("INSERT INTO " + m_strTable + " VALUES (1, '서울 중구', 35000.5, NULL); INSERT INTO " + m_strTable + " VALUES (2, '부산', 120000, 'x')");

            Assert.Equal(2, m_objDB.GetDataCount("SELECT COUNT(*) FROM " + m_strTable));

            DataTable objTable = m_objDB.GetDataTable("SELECT Id, Name, Fee, Memo FROM " + m_strTable + " ORDER BY Id");
            Assert.Equal(2, objTable.Rows.Count);
            // Id is compared with the int 1 and Fee with a double, so the columns must arrive with
            // those CLR types, not as strings or longs.
            Assert.Equal(1, objTable.Rows[0]["Id"]);
            Assert.Equal("서울 중구", objTable.Rows[0]["Name"]);
            Assert.Equal(35000.5, objTable.Rows[0]["Fee"]);
            Assert.Equal(DBNull.Value, objTable.Rows[0]["Memo"]);

            // Two statements give two tables. 5000000000 is above int.MaxValue (2147483647), so
            // the Big column must come back as long.
            DataSet objDataSet = m_objDB.GetDataSet("SELECT Name FROM " + m_strTable + "; SELECT 5000000000 AS Big");
            Assert.Equal(2, objDataSet.Tables.Count);
            Assert.Equal(5000000000L, objDataSet.Tables[1].Rows[0]["Big"]);
            // With a second argument, the table is expected to be named Orders, so it can be
            // looked up by that name.
            Assert.Equal("부산", m_objDB.GetDataSet("SELECT Name FROM " + m_strTable + " WHERE Id = 2", "Orders").Tables["Orders"].Rows[0][0]);
        }

        [Fact]
        public void StoredProceduresRunWithParametersAndReturnValue()
        {
            string strProcedure = "usp_Add" + m_strTable;
            m_objDB.ExecuteNonQuery("CREATE TABLE " + m_strTable + " (Name TEXT, Fee INTEGER)");
            // The procedure takes both values as text and casts the fee. It inserts one row,
            // selects every row ordered by Fee, and returns the row count, so each call adds a
            // row.
            m_objDB.ExecuteNonQuery("CREATE PROCEDURE " + strProcedure + " @Name NVARCHAR(50), @Fee NVARCHAR(20) AS "
                + "INSERT INTO " + m_strTable + " VALUES (@Name, CAST(@Fee AS INTEGER)); SELECT Name, Fee FROM " + m_strTable + " ORDER BY Fee; "
                + "RETURN (SELECT COUNT(*) FROM " + m_strTable + ")");

            m_objDB.ExecuteNonQueryFromSP(strProcedure, Parameters("@Name", "대전", "@Fee", "30000"));
            // On this second call the rows are 대전 and 광주, so the return value is 2.
            Assert.Equal(2, m_objDB.ExecuteReturnValueQueryFromSP(strProcedure, Parameters("@Name", "광주", "@Fee", "20000")));

            // The third call adds 울산 with 10000, the lowest fee, so it comes first of three rows
            // when ordered by Fee.
            DataTable objTable = m_objDB.GetDataTableFromSP(strProcedure, Parameters("@Name", "울산", "@Fee", "10000"));
            Assert.Equal(new object[] { "울산", 10000 }, objTable.Rows[0].ItemArray);
            Assert.Equal(3, objTable.Rows.Count);
        }

        [Fact]
        public void NoConnectionStringAndWrongStatements()
        {
            // With no connection string, counts and return values are expected to be -1 and tables
            // and data sets null. ExecuteNonQuery must not throw.
            DBManager objNone = new DBManager();
            Assert.Equal(-1, objNone.GetDataCount("SELECT 1"));
            Assert.Equal(-1, objNone.ExecuteReturnValueQueryFromSP("usp_None", null));
            Assert.Null(objNone.GetDataTable("SELECT 1"));
            Assert.Null(objNone.GetDataSet("SELECT 1"));
            objNone.ExecuteNonQuery("DROP TABLE None");

            // With a working connection, a misspelled statement and an unknown procedure must
            // throw SqlException, not turn into the fallback values above.
            Assert.Throws<SqlException>(() => m_objDB.ExecuteNonQuery("SELEC 1"));
            Assert.Throws<SqlException>(() => m_objDB.GetDataTableFromSP("usp_None", null));
        }
    }
}
