/*
 * Stores and queries proxy state in SQL Server through stored procedures: servers with CPU, RAM
 * and a weighted load, workers on those servers, clients routed to workers, and per-server
 * device-type rules. Each database call opens and disposes its own SqlConnection built from the
 * connection string given at construction, so methods share no connection state. The
 * GetProxyServer overloads unpack SessionParams into the fourteen-argument version. That version
 * asks ProxyServerGetServer for a server and turns an empty answer into an exception, raising an
 * alarm first when the device type cannot run locally. It rethrows database errors after logging;
 * every other method catches, logs through DeviceProxy.Log, and signals failure with false, 0,
 * null or not at all.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace MidaDex.Proxy.Database
{
    public class ProxyDataSource : ProxyDataSourceBase, IProxyDataSource
    {
        /// <summary>
        /// Passes the connection string and the CPU and RAM weights to the base. Below they are
        /// used as _connectionString, _cpuWeight and _ramWeight.
        /// </summary>
        public ProxyDataSource(String connectionString, double cpuWeight, double ramWeight)
            : base(connectionString, cpuWeight, ramWeight)
        {
        }

        public ProxyServerRecord GetProxyServer(SessionParams sessionParams)
        {
            // Plainest lookup: no camera, quality or resolution, and live forced to true. Every
            // overload forwards to the fourteen-argument version, and Input2 is always null from
            // them.
            return GetProxyServer(sessionParams.DllTypeName, sessionParams.Host, sessionParams.Port, sessionParams.User, sessionParams.Password, sessionParams.Extra, null, null, null, true, null, null, null, null);
        }

        public ProxyServerRecord GetProxyServer(SessionParams sessionParams, bool live)
        {
            // Same as the previous overload, except @Live comes from the argument instead of being
            // true.
            return GetProxyServer(sessionParams.DllTypeName, sessionParams.Host, sessionParams.Port, sessionParams.User, sessionParams.Password, sessionParams.Extra, null, null, null, live, null, null, null, null);
        }
        
        public ProxyServerRecord GetProxyServer(SessionParams sessionParams, int cameraNumber, string deviceExtraValue, int resolution)
        {
            // A single camera number travels as Input1 while @CameraNumbers stays an empty list
            // string, and the one extra value goes to @DeviceExtraValue.
            return GetProxyServer(sessionParams.DllTypeName, sessionParams.Host, sessionParams.Port, sessionParams.User, sessionParams.Password, sessionParams.Extra, cameraNumber, null, null, true, null, resolution, deviceExtraValue, null);
        }

        public ProxyServerRecord GetProxyServer(SessionParams sessionParams, int[] cameraNumbers, string[] deviceExtraValues, int resolution)
        {
            // Several cameras travel as the joined @CameraNumbers list and their extra values as
            // @DeviceExtraValues, with Input1 left null.
            return GetProxyServer(sessionParams.DllTypeName, sessionParams.Host, sessionParams.Port, sessionParams.User, sessionParams.Password, sessionParams.Extra, null, null, cameraNumbers, true, null, resolution, null, deviceExtraValues);
        }

        public ProxyServerRecord GetProxyServer(SessionParams sessionParams, int cameraNumber, string deviceExtraValue, int resolution, int quality)
        {
            // Single-camera form that also sends a quality value.
            return GetProxyServer(sessionParams.DllTypeName, sessionParams.Host, sessionParams.Port, sessionParams.User, sessionParams.Password, sessionParams.Extra, cameraNumber, null, null, true, quality, resolution, deviceExtraValue, null);
        }

        public ProxyServerRecord GetProxyServer(SessionParams sessionParams, int[] cameraNumbers, string[] deviceExtraValues, int resolution, int quality)
        {
            // Multi-camera form that also sends a quality value.
            return GetProxyServer(sessionParams.DllTypeName, sessionParams.Host, sessionParams.Port, sessionParams.User, sessionParams.Password, sessionParams.Extra, null, null, cameraNumbers, true, quality, resolution, null, deviceExtraValues);
        }

        /// <summary>
        /// Get a server by its lowest load.
        /// </summary>
        /// <returns>ProxyServerRecord</returns>
        public ProxyServerRecord GetProxyServer(Object deviceType, Object host, Object port, Object username, Object password, Object extraValue, Object input1, Object input2, Object cameraNumbers, Object live, Object quality, Object resolution, Object deviceExtraValue, Object deviceExtraValues)
        {
            // Parameters are Object so each can carry null or a boxed value straight into
            // AddWithValue. cameraNumbers must be an int[] and deviceExtraValues a string[], or
            // the casts below throw, which is logged and rethrown.
            ProxyServerRecord result = null;
            try
            {
                using (SqlConnection conn = new SqlConnection(_connectionString))
                {
                    // Joins camera numbers with commas, so {3, 7, 12} becomes "3,7,12". A null
                    // array leaves the initial empty string, so @CameraNumbers is never null.
                    string numbers = "";
                    if(cameraNumbers != null)
                    {
                        int i = 0;
                        foreach (int num in (int[])cameraNumbers)
                        {
                            if (i == 0)
                            {
                                numbers += num.ToString();
                            }
                            else
                            {
                                numbers += ("," + num.ToString());
                            }
                            i++;
                        }
                    }

                    // Same join for device extra values. A null element throws at ToString, and
                    // that too is logged and rethrown.
                    string numbers2 = "";
                    if (deviceExtraValues != null)
                    {
                        int i = 0;
                        foreach (string value in (string[])deviceExtraValues)
                        {
                            if (i == 0)
                            {
                                numbers2 += value.ToString();
                            }
                            else
                            {
                                numbers2 += ("," + value.ToString());
                            }
                            i++;
                        }
                    }

                    conn.Open();

                    using (SqlCommand cmd = new SqlCommand("ProxyServerGetServer", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // Every input is forwarded unchanged except the two arrays, which travel
                        // as the joined strings.
                        cmd.Parameters.AddWithValue("@DeviceType", deviceType);
                        cmd.Parameters.AddWithValue("@Input1", input1);
                        cmd.Parameters.AddWithValue("@Input2", input2);
                        cmd.Parameters.AddWithValue("@CameraNumbers", numbers);
                        cmd.Parameters.AddWithValue("@Quality", quality);
                        cmd.Parameters.AddWithValue("@Live", live);
                        cmd.Parameters.AddWithValue("@Host", host);
                        cmd.Parameters.AddWithValue("@Port", port);
                        cmd.Parameters.AddWithValue("@Username", username);
                        cmd.Parameters.AddWithValue("@Password", password);
                        cmd.Parameters.AddWithValue("@ExtraValue", extraValue);
                        cmd.Parameters.AddWithValue("@StreamingResolution", resolution);
                        cmd.Parameters.AddWithValue("@DeviceExtraValue", deviceExtraValue);
                        cmd.Parameters.AddWithValue("@DeviceExtraValues", numbers2);

                        using (SqlDataAdapter sda = new SqlDataAdapter())
                        {
                            sda.SelectCommand = cmd;
                            DataSet ds = new DataSet();
                            sda.Fill(ds);
                            // Only the first row of the first result table is used; an empty
                            // result leaves result null.
                            if (ds.Tables.Count > 0)
                            {
                                if (ds.Tables[0].Rows.Count > 0)
                                {
                                    result = new ProxyServerRecord();
                                    // Columns are read by ordinal (0 ID, 1 Host, 2 Port, 5 Load, 7
                                    // WorkerGuid), so the procedure's column order must not
                                    // change. Non-numeric ID, Port or Load text throws
                                    // FormatException.
                                    result.ID = long.Parse(ds.Tables[0].Rows[0][0].ToString());
                                    result.Host = ds.Tables[0].Rows[0][1].ToString();
                                    result.Port = int.Parse(ds.Tables[0].Rows[0][2].ToString());
                                    result.Load = int.Parse(ds.Tables[0].Rows[0][5].ToString());
                                    result.WorkerGuid = ds.Tables[0].Rows[0][7].ToString();
                                }
                            }
                        }
                    }

                    conn.Close();
                }
            }
            catch(Exception ex)
            {
                // Unlike the other methods, this one rethrows after logging, so a database failure
                // reaches the caller instead of falling into the no-server branch below.
                DeviceProxy.Log(ex.Message);
                throw;
            }
            // No row is an error. The alarm is raised only when the device type cannot run
            // locally, but the exception is thrown either way, so this method never returns null.
            if (result == null)
            {
                 if (!InterProxyServiceHost.Instance.CanRunLocally((String)deviceType))
                {
                    InterProxyServiceHost.Instance.RaiseAlarm(MidaDex.Proxy.PLBAlarmType.DEVICE_RULE_VIOLATION, "", (String)deviceType);
                }
                 throw new Exception("Device rule violation detected!");
            }
            return result;
        }

        public long AddServer(ProxyServerRecord server)
        {
            // Sends only host, port, CPU and RAM; the record's ID and Load are ignored, and Load
            // is recomputed.
            return AddServer(server.Host, server.Port, server.CPU, server.RAM);
        }

        public long AddServer(string host, int port, int cpu = 0, int ram = 0)
        {
            long output = 0;
            try
            {
                using (SqlConnection conn = new SqlConnection(_connectionString))
                {
                    conn.Open();

                    using (SqlCommand cmd = new SqlCommand("ProxyServerInsert", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("@Host", host);
                        cmd.Parameters.AddWithValue("@Port", port);
                        cmd.Parameters.AddWithValue("@CPU", cpu);
                        cmd.Parameters.AddWithValue("@RAM", ram);
                        // Load is the average of the weighted CPU and RAM figures. With weights
                        // 0.6 and 0.4, cpu 50 and ram 30 give (30 + 12) / 2 = 21; the division is
                        // done in double, so fractions are kept.
                        cmd.Parameters.AddWithValue("@Load", ((_cpuWeight * cpu + _ramWeight * ram) / 2));
                        Object answer = cmd.ExecuteScalar();
                        // The scalar is taken as the new server's ID. A null result or non-numeric
                        // text throws, is logged, and the method returns 0, so 0 means failure.
                        output = long.Parse(answer.ToString());
                    }

                    conn.Close();
                }
            }
            catch(Exception ex)
            {
                DeviceProxy.Log(ex.Message);
            }
            return output;
        }

        public long UpdateServer(ProxyServerRecord server)
        {
            // Uses ID as the key, along with the same four fields that AddServer sends.
            return UpdateServer(server.ID, server.Host, server.Port, server.CPU, server.RAM);
        }

        public long UpdateServer(long id, string host, int port, int cpu, int ram)
        {
            long output = 0;
            try
            {
                using (SqlConnection conn = new SqlConnection(_connectionString))
                {
                    conn.Open();

                    using (SqlCommand cmd = new SqlCommand("ProxyServerUpdate", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("@ID", id);
                        cmd.Parameters.AddWithValue("@Host", host);
                        cmd.Parameters.AddWithValue("@Port", port);
                        cmd.Parameters.AddWithValue("@CPU", cpu);
                        cmd.Parameters.AddWithValue("@RAM", ram);
                        // Uses the same load formula as AddServer, so values written by insert and
                        // update agree.
                        cmd.Parameters.AddWithValue("@Load", ((_cpuWeight * cpu + _ramWeight * ram) / 2));
                        Object answer = cmd.ExecuteScalar();
                        // Returns whatever number the procedure yields as its scalar, or 0 after
                        // any logged exception.
                        output = long.Parse(answer.ToString());
                    }

                    conn.Close();
                }
            }
            catch(Exception ex)
            {
                DeviceProxy.Log(ex.Message);
            }
            return output;
        }

        public bool RemoveServer(long serverId)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(_connectionString))
                {
                    conn.Open();

                    using (SqlCommand cmd = new SqlCommand("ProxyServerDelete", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("@ID", serverId);
                        // True afterwards means only that the call did not throw, not that a row
                        // with this ID existed.
                        cmd.ExecuteNonQuery();
                    }

                    conn.Close();
                }
            }
            catch(Exception ex)
            {
                DeviceProxy.Log(ex.Message);
                return false;
            }
            return true;
        }

        public void ServerCleanup()
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(_connectionString))
                {
                    conn.Open();

                    using (SqlCommand cmd = new SqlCommand("ProxyServerCleanup", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // Takes no arguments, so which rows go is decided entirely by the
                        // procedure; errors are logged and swallowed.
                        cmd.ExecuteNonQuery();
                    }

                    conn.Close();
                }
            }
            catch(Exception ex)
            {
                DeviceProxy.Log(ex.Message);
            }
        }

        /// <summary>
        /// This will cleanup any servers on this host that are duplicated.
        /// </summary>
        public void ServerDuplicationCleanup(string host)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(_connectionString))
                {
                    conn.Open();

                    using (SqlCommand cmd = new SqlCommand("ProxyServerDuplicationCleanup", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // Scoped by host only; there is no return value, so failures show up only
                        // in the log.
                        cmd.Parameters.AddWithValue("@Host", host);
                        cmd.ExecuteNonQuery();
                    }

                    conn.Close();
                }
            }
            catch(Exception ex)
            {
                DeviceProxy.Log(ex.Message);
            }
        }

        public bool AddWorker(long serverId, string guid, ProxyWorkerArguments arguments)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(_connectionString))
                {
                    conn.Open();

                    using (SqlCommand cmd = new SqlCommand("ProxyWorkerInsert", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // The worker is keyed by the caller's guid and tied to serverId. Camera
                        // numbers and extra values come from the arguments' own string properties,
                        // not from the join used in GetProxyServer.
                        cmd.Parameters.AddWithValue("@Guid", guid);
                        cmd.Parameters.AddWithValue("@ServerID", serverId);
                        cmd.Parameters.AddWithValue("@DeviceType", arguments.DeviceType);
                        cmd.Parameters.AddWithValue("@Input1", arguments.Input1);
                        cmd.Parameters.AddWithValue("@Input2", arguments.Input2);
                        cmd.Parameters.AddWithValue("@CameraNumbers", arguments.CameraNumbersString);
                        cmd.Parameters.AddWithValue("@Quality", arguments.Quality);
                        cmd.Parameters.AddWithValue("@Live", arguments.Live);
                        cmd.Parameters.AddWithValue("@Host", arguments.Host);
                        cmd.Parameters.AddWithValue("@Port", arguments.Port);
                        cmd.Parameters.AddWithValue("@Username", arguments.Username);
                        cmd.Parameters.AddWithValue("@Password", arguments.Password);
                        cmd.Parameters.AddWithValue("@ExtraValue", arguments.ExtraValue);
                        cmd.Parameters.AddWithValue("@StreamingResolution", arguments.StreamingResolution);
                        cmd.Parameters.AddWithValue("@DeviceExtraValue", arguments.DeviceExtraValue);
                        cmd.Parameters.AddWithValue("@DeviceExtraValues", arguments.DeviceExtraValuesString);
                        cmd.ExecuteNonQuery();
                    }

                    conn.Close();
                }
                // True is returned only after the command and close have run without throwing.
                return true;
            }
            catch (Exception ex)
            {
                // Logs ex.ToString(), so the full stack trace is recorded, unlike the message-only
                // logging in most methods.
                DeviceProxy.Log(ex.ToString());
            }
            return false;
        }

        public bool UpdateWorker(string workerGuid, ProxyWorkerArguments arguments)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(_connectionString))
                {
                    conn.Open();

                    using (SqlCommand cmd = new SqlCommand("ProxyWorkerUpdate", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // Only the stream-selection fields are sent. Device type, host, port,
                        // credentials and ExtraValue are left out, so this call cannot move a
                        // worker to another device.
                        cmd.Parameters.AddWithValue("@Guid", workerGuid);
                        cmd.Parameters.AddWithValue("@Input1", arguments.Input1);
                        cmd.Parameters.AddWithValue("@Input2", arguments.Input2);
                        cmd.Parameters.AddWithValue("@CameraNumbers", arguments.CameraNumbersString);
                        cmd.Parameters.AddWithValue("@Quality", arguments.Quality);
                        cmd.Parameters.AddWithValue("@Live", arguments.Live);
                        cmd.Parameters.AddWithValue("@StreamingResolution", arguments.StreamingResolution);
                        cmd.Parameters.AddWithValue("@DeviceExtraValue", arguments.DeviceExtraValue);
                        cmd.Parameters.AddWithValue("@DeviceExtraValues", arguments.DeviceExtraValuesString);
                        cmd.ExecuteNonQuery();
                    }

                    conn.Close();
                }
            }
            catch(Exception ex)
            {
                DeviceProxy.Log(ex.Message);
                return false;
            }
            return true;
        }

        public bool RemoveWorker(string workerGuid)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(_connectionString))
                {
                    conn.Open();

                    using (SqlCommand cmd = new SqlCommand("ProxyWorkerDelete", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("@Guid", workerGuid);
                        // As with RemoveServer, true means the call completed, not that the guid
                        // existed.
                        cmd.ExecuteNonQuery();
                    }

                    conn.Close();
                }
            }
            catch(Exception ex)
            {
                DeviceProxy.Log(ex.Message);
                return false;
            }
            return true;
        }

        public void AddClient(string clientGuid, string workerGuid)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(_connectionString))
                {
                    conn.Open();

                    using (SqlCommand cmd = new SqlCommand("ProxyClientInsert", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // Returns nothing and swallows errors, so a failed insert is visible only
                        // in the log.
                        cmd.Parameters.AddWithValue("@Guid", clientGuid);
                        cmd.Parameters.AddWithValue("@WorkerGuid", workerGuid);
                        cmd.ExecuteNonQuery();
                    }

                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                DeviceProxy.Log(ex.ToString());
            }
        }

        public void UpdateClient(string clientGuid, string workerGuid)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(_connectionString))
                {
                    conn.Open();

                    using (SqlCommand cmd = new SqlCommand("ProxyClientUpdate", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // Same contract as AddClient: the client is rebound to workerGuid, and
                        // failures appear only in the log.
                        cmd.Parameters.AddWithValue("@Guid", clientGuid);
                        cmd.Parameters.AddWithValue("@WorkerGuid", workerGuid);
                        cmd.ExecuteNonQuery();
                    }

                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                DeviceProxy.Log(ex.ToString());
            }
        }

        public bool RemoveClient(string clientGuid)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(_connectionString))
                {
                    conn.Open();

                    using (SqlCommand cmd = new SqlCommand("ProxyClientDelete", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // True means the delete did not throw, not that a row with this guid
                        // existed.
                        cmd.Parameters.AddWithValue("@Guid", clientGuid);
                        cmd.ExecuteNonQuery();
                    }

                    conn.Close();
                }
            }
            catch(Exception ex)
            {
                DeviceProxy.Log(ex.Message);
                return false;
            }
            return true;
        }

        public ClientRouteRecord GetClientRoute(string clientGuid)
        {
            // Returns a filled route or null. Null covers not found, an unrouted client and any
            // logged exception alike, so callers cannot tell these apart.
            ClientRouteRecord route = null;
            try
            {
                using (SqlConnection conn = new SqlConnection(_connectionString))
                {
                    conn.Open();

                    using (SqlCommand cmd = new SqlCommand("ProxyClientGetRoute", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("@ClientGuid", clientGuid);
                        cmd.ExecuteNonQuery();
                        using (SqlDataAdapter sda = new SqlDataAdapter())
                        {
                            sda.SelectCommand = cmd;
                            DataSet ds = new DataSet();
                            sda.Fill(ds);
                            // The record is created before the checks, but it is returned only
                            // when a row with a non-empty controller guid exists.
                            route = new ClientRouteRecord();
                            if (ds.Tables.Count > 0)
                            {
                                if (ds.Tables[0].Rows.Count > 0)
                                {
                                    route.ClientGuid = clientGuid;
                                    if (ds.Tables[0].Rows[0][0].ToString() == "")
                                    {
                                        //client is not currently routed, return null as if route was not found
                                        return null;
                                    }
                                    // Column 0 is the controller guid, 1 the host and 2 the port.
                                    // A non-numeric port throws and ends in the catch, which
                                    // returns null.
                                    route.ControllerGuid = ds.Tables[0].Rows[0][0].ToString();
                                    route.Host = ds.Tables[0].Rows[0][1].ToString();
                                    route.Port = int.Parse(ds.Tables[0].Rows[0][2].ToString());
                                    // Returning from inside the using blocks still disposes the
                                    // adapter, command and connection, so the Close below is
                                    // skipped safely.
                                    return route;
                                }
                            }
                        }
                    }

                    conn.Close();
                }
            }
            catch(Exception ex)
            {
                DeviceProxy.Log(ex.Message);
            }
            return null;
        }

        public void AddRule(long serverId, bool include, string deviceType)
        {
            try
            {
                 using (SqlConnection conn = new SqlConnection(_connectionString))
                 {
                     conn.Open();

                     using (SqlCommand cmd = new SqlCommand("ProxyServerRuleInsert", conn))
                     {
                         cmd.CommandType = CommandType.StoredProcedure;
                         cmd.Parameters.AddWithValue("@ServerID", serverId);
                         // The include flag is sent as given, with the server ID and device type;
                         // failures are logged and not reported to the caller.
                         cmd.Parameters.AddWithValue("@Include", include);
                         cmd.Parameters.AddWithValue("@DeviceType", deviceType);
                         cmd.ExecuteNonQuery();
                     }

                     conn.Close();
                 }
            }
            catch(Exception ex)
            {
                DeviceProxy.Log(ex.Message);
            }
        }

        public DataTable GetProxyServers()
        {
            DataTable dataTable = null;
            try
             {
                 using (SqlConnection conn = new SqlConnection(_connectionString))
                 {
                     conn.Open();

                     // The adapter's command type stays Text, so the procedure name is sent as a
                     // one-statement batch, which SQL Server runs as a procedure call.
                     using (SqlDataAdapter sda = new SqlDataAdapter("ProxyServerSelectAll", conn))
                     {
                         DataSet ds = new DataSet();

                         sda.Fill(ds);
                         // If the procedure returns no table, this index throws; the exception is
                         // logged and null is returned.
                         dataTable = ds.Tables[0];
                     }

                     conn.Close();
                 }
            }
            catch(Exception ex)
            {
                DeviceProxy.Log(ex.Message);
            }

            return dataTable;
        }

        /// <summary>
        /// Used to get all proxy server entries.
        /// </summary>
        /// <returns>list of ProxyServerRecord or empty list if there are none</returns>
        public List<ProxyServerRecord> GetProxyServersList()
        {
            // A null table from a failed query yields an empty list rather than null.
            DataTable dt = GetProxyServers();
            List<ProxyServerRecord> results = new List<ProxyServerRecord>();
            if (dt != null && dt.Rows.Count > 0)
            {
                ProxyServerRecord psr;
                foreach(DataRow dr in dt.Rows)
                {
                    psr = new ProxyServerRecord();
                    // Only ID, Host and Port are mapped; CPU, RAM, Load and WorkerGuid keep their
                    // defaults. A non-numeric ID or port throws here, outside any catch, so it
                    // propagates to the caller.
                    psr.ID = long.Parse(dr[0].ToString());
                    psr.Host = dr[1].ToString();
                    psr.Port = int.Parse(dr[2].ToString());
                    results.Add(psr);
                }
            }
            return results;
        }
    }
}
