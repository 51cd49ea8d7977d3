// Tests of the SQL Server stand-in (stubs/SqlServer) through a real SqlConnection; each creates the objects it uses.
using System;
using System.Data;
using System.Data.SqlClient;
using Xunit;

namespace Pos_Move.Tests
{
    public class SqlServerStandInTests
    {
        static SqlConnection Open()
        {
            var cs = Environment.GetEnvironmentVariable("POS_MOVE_CONNECTION") ?? "Data Source=127.0.0.1," +
                (Environment.GetEnvironmentVariable("POS_MOVE_DB_PORT") ?? "11433") + ";Initial Catalog=Pos_Move;User ID=sa;Password=sa;Encrypt=False";
            var c = new SqlConnection(cs); c.Open(); return c;
        }

        static DataSet Fill(SqlCommand cmd) { var ds = new DataSet(); new SqlDataAdapter(cmd).Fill(ds); return ds; }

        static void Run(SqlConnection c, string sql) => new SqlCommand(sql, c).ExecuteNonQuery();

        [Fact]
        public void BatchReturnsEachTypeOneResultPerStatement()
        {
            using (var c = Open())
            {
                var ds = Fill(new SqlCommand("SET NOCOUNT ON; SELECT 1 AS ID, CAST(9000000000 AS bigint) AS Big, CAST(7 AS smallint) AS Small, " +
                    "CAST(1 AS bit) AS Flag, CAST(12.5 AS numeric(10,2)) AS Amount, CAST(0.25 AS float) AS Ratio, " +
                    "CAST('2024-05-06 07:08:09' AS datetime) AS Moved, N'Мөр' + ' 1' AS Name, REPLICATE('x', 5000) AS Memo, CAST(NULL AS int) AS Missing " +
                    "SELECT TOP 1 ISNULL(NULL, 'b') AS Second FROM (SELECT 1 AS a UNION ALL SELECT 2) x", c));
                Assert.Equal(2, ds.Tables.Count);
                var r = ds.Tables[0].Rows[0];
                Assert.Equal("ID", ds.Tables[0].Columns[0].ColumnName);
                Assert.Equal(1, r["ID"]);
                Assert.Equal(9000000000L, r["Big"]);
                Assert.Equal((short)7, r["Small"]);
                Assert.Equal(true, r["Flag"]);
                Assert.Equal(12.50m, r["Amount"]);
                Assert.Equal(0.25, r["Ratio"]);
                Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9), r["Moved"]);
                Assert.Equal("Мөр 1", r["Name"]);
                Assert.Equal(5000, ((string)r["Memo"]).Length);
                Assert.Equal(DBNull.Value, r["Missing"]);
                Assert.Equal("b", ds.Tables[1].Rows[0]["Second"]);
            }
        }

        [Fact]
        public void ExecuteSqlWithTypedParameters()
        {
            using (var c = Open())
            {
                Run(c, "DROP TABLE IF EXISTS t_standin_p; CREATE TABLE t_standin_p (id serial PRIMARY KEY, name varchar(50), amount numeric(18,2), moved timestamp, flag boolean, qty int)");
                var ins = new SqlCommand("INSERT INTO dbo.[T_STANDIN_P] (name, amount, moved, flag, qty) VALUES (@Name, @amount, @moved, @flag, @qty) SELECT @@IDENTITY", c);
                ins.Parameters.Add("@name", SqlDbType.NVarChar, 50).Value = "Мөр 'a'";
                ins.Parameters.Add("@amount", SqlDbType.Decimal).Value = 3.25m;
                ins.Parameters.Add("@moved", SqlDbType.DateTime).Value = new DateTime(2024, 1, 2, 3, 4, 5);
                ins.Parameters.Add("@flag", SqlDbType.Bit).Value = true;
                ins.Parameters.Add("@qty", SqlDbType.Int).Value = 4;
                string id = Convert.ToString(ins.ExecuteScalar());
                var sel = new SqlCommand("SELECT name, amount * qty AS Total, moved FROM t_standin_p WITH (NOLOCK) WHERE id = @id AND flag = 1", c);
                sel.Parameters.Add("@id", SqlDbType.NVarChar, 20).Value = id;
                var r = Fill(sel).Tables[0].Rows[0];
                Assert.Equal("Мөр 'a'", r["name"]);
                Assert.Equal(13m, r["Total"]);
                Assert.Equal(new DateTime(2024, 1, 2, 3, 4, 5), r["moved"]);
            }
        }

        [Fact]
        public void StoredProcedureCallByNameAndExec()
        {
            using (var c = Open())
            {
                Run(c, "CREATE OR REPLACE FUNCTION t_standin_scale(value numeric, factor int DEFAULT 2) RETURNS TABLE(result numeric, note text) " +
                       "LANGUAGE sql AS $$ SELECT value * factor, 'x' || factor $$");
                var sp = new SqlCommand("Pos_Move.dbo.t_standin_scale", c) { CommandType = CommandType.StoredProcedure };
                sp.Parameters.Add("@Value", SqlDbType.Decimal).Value = 1.5m;
                sp.Parameters.Add("@factor", SqlDbType.Int).Value = 3;
                var r = Fill(sp).Tables[0].Rows[0];
                Assert.Equal(4.5m, r["result"]);
                Assert.Equal("x3", r["note"]);
                var ex = new SqlCommand("EXEC [dbo].[t_standin_scale] @value = @v", c);
                ex.Parameters.Add("@v", SqlDbType.Decimal).Value = 2m;
                Assert.Equal(4m, ex.ExecuteScalar());
            }
        }

        [Fact]
        public void TransactionCommitAndRollback()
        {
            using (var c = Open())
            {
                Run(c, "DROP TABLE IF EXISTS t_standin_t; CREATE TABLE t_standin_t (id int PRIMARY KEY)");
                var t = c.BeginTransaction();
                new SqlCommand("INSERT INTO t_standin_t VALUES (1)", c, t).ExecuteNonQuery();
                t.Commit();
                Assert.Null(t.Connection);
                t = c.BeginTransaction();
                new SqlCommand("INSERT INTO t_standin_t VALUES (2)", c, t).ExecuteNonQuery();
                t.Rollback();
                Assert.Equal(1L, Convert.ToInt64(new SqlCommand("SELECT COUNT(*) FROM t_standin_t", c).ExecuteScalar()));
            }
        }

        [Fact]
        public void ErrorsRaiseSqlException()
        {
            using (var c = Open())
            {
                var e = Assert.Throws<SqlException>(() => Run(c, "SELECT * FROM t_standin_missing"));
                Assert.Contains("t_standin_missing", e.Errors[0].Message);
                var cmd = new SqlCommand("SELECT @undeclared", c);
                e = Assert.Throws<SqlException>(() => cmd.ExecuteScalar());
                Assert.Equal("Must declare the scalar variable \"@undeclared\".", e.Errors[0].Message);
                Assert.Equal(1, new SqlCommand("SELECT 1", c).ExecuteScalar());
            }
        }

        [Fact]
        public void ErrorInsideTransactionLeavesItUsable()
        {
            using (var c = Open())
            {
                Run(c, "DROP TABLE IF EXISTS t_standin_e; CREATE TABLE t_standin_e (id int PRIMARY KEY)");
                var t = c.BeginTransaction();
                new SqlCommand("INSERT INTO t_standin_e VALUES (1)", c, t).ExecuteNonQuery();
                Assert.Throws<SqlException>(() => new SqlCommand("INSERT INTO t_standin_e VALUES (1)", c, t).ExecuteNonQuery());
                new SqlCommand("INSERT INTO t_standin_e VALUES (2)", c, t).ExecuteNonQuery();
                t.Commit();
                Assert.Equal(2L, Convert.ToInt64(new SqlCommand("SELECT COUNT(*) FROM t_standin_e", c).ExecuteScalar()));
            }
        }
    }
}
