// Stand-in for Oracle.ManagedDataAccess.Client (Oracle's ODP.NET): no package of it is served for .NET Framework
// here and no Oracle server can run here. It holds only the members that the program calls and hands them on to
// Npgsql and PostgreSQL: "Data Source=HOST/DATABASE;User Id=USER;Password=PW" becomes PostgreSQL's host,
// database, user and password. As with Oracle's client, a connection holds a pooled PostgreSQL connection from Open
// until Close, and a reader reads on its command's connection; a connection that is never closed stays in use.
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

        internal NpgsqlConnection Npgsql { get; private set; }

        public ConnectionState State
        {
            get { return Npgsql == null ? ConnectionState.Closed : ConnectionState.Open; }
        }

        public void Open()
        {
            NpgsqlConnection connection = new NpgsqlConnection(connectionString);
            try
            {
                connection.Open();
                Npgsql = connection;
            }
            catch (Exception ex)
            {
                connection.Dispose();
                throw new OracleException(ex);
            }
        }

        public void Close()
        {
            if (Npgsql != null)
            {
                Npgsql.Dispose();
                Npgsql = null;
            }
        }

        public OracleCommand CreateCommand()
        {
            return new OracleCommand(string.Empty, this);
        }
    }

    public class OracleParameter
    {
        public OracleParameter()
        {
        }

        public OracleParameter(string parameterName, object value)
        {
            ParameterName = parameterName;
            Value = value;
        }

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
        /// <summary>
        /// CommandType is only stored, so a command's text always runs as plain SQL; ODP.NET uses
        /// this property to call stored procedures.
        /// </summary>
        public CommandType CommandType { get; set; }
        public OracleConnection Connection { get; set; }
        public List<OracleParameter> Parameters { get; private set; }
        /// <summary>
        /// BindByName is only stored, and parameters always go to Npgsql by name; ODP.NET binds by
        /// position unless this is true.
        /// </summary>
        public bool BindByName { get; set; }

        public int ExecuteNonQuery()
        {
            using (NpgsqlCommand command = Build(Connection.Npgsql))
            {
                return command.ExecuteNonQuery();
            }
        }

        public OracleDataReader ExecuteReader()
        {
            return new OracleDataReader(Build(Connection.Npgsql).ExecuteReader());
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

        /// <summary>
        /// Dispose does nothing here, unlike ODP.NET, where disposing a command releases its
        /// resources.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class OracleDataReader
    {
        private NpgsqlDataReader reader;

        public OracleDataReader(NpgsqlDataReader reader)
        {
            this.reader = reader;
        }

        public bool Read()
        {
            return reader.Read();
        }

        public void Close()
        {
            reader.Close();
        }
    }
}
