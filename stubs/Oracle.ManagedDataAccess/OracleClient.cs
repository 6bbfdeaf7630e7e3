// Stand-in for Oracle.ManagedDataAccess.Client (Oracle's ODP.NET): no package of it is served for .NET Framework
// here and no Oracle server can run here. It holds only the members that the program calls and hands them on to
// Npgsql and PostgreSQL: "Data Source=HOST/DATABASE;User Id=USER;Password=PW" becomes PostgreSQL's host,
// database, user and password. Each command borrows a pooled connection, reads its rows whole and gives the
// connection back, so the connections and readers that the program never closes hold nothing.
using System;
using System.Collections.Generic;
using System.Data;
using Npgsql;

namespace Oracle.ManagedDataAccess.Client
{
    public class OracleException : Exception
    {
        public OracleException(Exception inner) : base(inner.Message, inner)
        {
        }
    }

    public class OracleConnection
    {
        private string connectionString;

        public OracleConnection(string oracleConnectionString)
        {
            NpgsqlConnectionStringBuilder builder = new NpgsqlConnectionStringBuilder();
            foreach (string part in oracleConnectionString.Split(';'))
            {
                string[] pair = part.Split(new char[] { '=' }, 2);
                string key = pair[0].Trim().ToUpperInvariant();
                if (key == "DATA SOURCE")
                {
                    string[] source = pair[1].Split(new char[] { '/' }, 2);
                    builder.Host = source[0];
                    builder.Database = source.Length > 1 ? source[1] : string.Empty;
                }
                else if (key == "USER ID")
                {
                    builder.Username = pair[1];
                }
                else if (key == "PASSWORD")
                {
                    builder.Password = pair[1];
                }
            }
            connectionString = builder.ConnectionString;
        }

        public ConnectionState State { get; private set; }

        public void Open()
        {
            Borrow().Dispose();
            State = ConnectionState.Open;
        }

        public void Close()
        {
            State = ConnectionState.Closed;
        }

        public OracleCommand CreateCommand()
        {
            return new OracleCommand(string.Empty, this);
        }

        internal NpgsqlConnection Borrow()
        {
            NpgsqlConnection connection = new NpgsqlConnection(connectionString);
            try
            {
                connection.Open();
                return connection;
            }
            catch (Exception ex)
            {
                connection.Dispose();
                throw new OracleException(ex);
            }
        }
    }

    public class OracleParameter
    {
        public DbType DbType { get; set; }
        public string ParameterName { get; set; }
        public object Value { get; set; }
    }

    public class OracleCommand : IDisposable
    {
        public OracleCommand(string commandText, OracleConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
            Parameters = new List<OracleParameter>();
        }

        public string CommandText { get; set; }
        public CommandType CommandType { get; set; }
        public OracleConnection Connection { get; set; }
        public List<OracleParameter> Parameters { get; private set; }

        public int ExecuteNonQuery()
        {
            using (NpgsqlConnection connection = Connection.Borrow())
            using (NpgsqlCommand command = Build(connection))
            {
                return command.ExecuteNonQuery();
            }
        }

        public OracleDataReader ExecuteReader()
        {
            List<object[]> rows = new List<object[]>();
            using (NpgsqlConnection connection = Connection.Borrow())
            using (NpgsqlCommand command = Build(connection))
            using (NpgsqlDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    object[] row = new object[reader.FieldCount];
                    reader.GetValues(row);
                    rows.Add(row);
                }
            }
            return new OracleDataReader(rows);
        }

        private NpgsqlCommand Build(NpgsqlConnection connection)
        {
            NpgsqlCommand command = new NpgsqlCommand(CommandText, connection);
            foreach (OracleParameter parameter in Parameters)
            {
                command.Parameters.Add(new NpgsqlParameter(parameter.ParameterName, parameter.DbType) { Value = parameter.Value });
            }
            return command;
        }

        public void Dispose()
        {
        }
    }

    public class OracleDataReader
    {
        private List<object[]> rows;
        private int position = -1;

        public OracleDataReader(List<object[]> rows)
        {
            this.rows = rows;
        }

        public bool Read()
        {
            position++;
            return position < rows.Count;
        }
    }
}
