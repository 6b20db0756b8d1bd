/*
 * Reads the rows of one server type from the Servers table with SqlClient and turns each into a
 * Server<K>. K must implement IExtraValueDecoder and have a parameterless constructor. Every call
 * opens its own connection and disposes of it before returning.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace MidaDex.Services.ServerSync
{
    class DataAccess : IDataAccess
    {
        private string SQLConnectionString;

        public DataAccess(string SQLConnectionString)
        {
            this.SQLConnectionString = SQLConnectionString;
        }

        /// <summary>
        /// Returns an empty list when no row matches. The casts to long and int need the columns to
        /// hold exactly those types, and a NULL Port or ServerID makes the cast throw. NULL GroupID
        /// and AccountNumber become null, and NULL Host and ExtraValue become "". NULL Title,
        /// Username and Password also end up as "", because DBNull.ToString returns an empty
        /// string.
        /// </summary>
        public List<Server<K>> ServersGet<K>(long ServerTypeID) where K : IExtraValueDecoder, new()
        {
            using (var conn = new SqlConnection(SQLConnectionString))
            {
                const string SqlQuery = @"SELECT	ServerID, ServerTypeID, GroupID, Title, Host, Port, Username, Password, ExtraValue, AccountNumber
                                          FROM		Servers
                                          WHERE		ServerTypeID = @ServerTypeID";
                using (var cmd = new SqlCommand(SqlQuery, conn))
                {
                    conn.Open();

                    // The type ID is passed as a parameter, not pasted into the SQL text.
                    cmd.Parameters.AddWithValue("@ServerTypeID", ServerTypeID);

                    var r = cmd.ExecuteReader();

                    var servers = new List<Server<K>>();

                    while (r.Read())
                    {
                        // Column names are read by name, so their order in the SELECT doesn't
                        // matter.
                        servers.Add(new Server<K>
                        {
                            ServerID = (long) r["ServerID"],
                            ServerTypeID = (int) r["ServerTypeID"],
                            GroupID = r["GroupID"] == DBNull.Value ? (long?) null : (long) r["GroupID"],
                            Title = r["Title"].ToString(),
                            Host = r["Host"] == DBNull.Value ? "" : r["Host"].ToString(),
                            Port = (int) r["Port"],
                            Username = r["Username"].ToString(),
                            Password = r["Password"].ToString(),
                            ExtraValue = r["ExtraValue"] == (object) DBNull.Value ? "" : r["ExtraValue"].ToString(),
                            AccountNumber = r["AccountNumber"] == (object) DBNull.Value ? null : r["AccountNumber"].ToString()
                        });
                    }

                    return servers;
                }
            }
        }
    }
}
