// sql info
// ConnectionString = @"Data Source=d:\eg.SQLite" & Version=3
// SQLDialect = NHibernate.Dialect.SQLiteDialect
// DriverClass = NHibernate.Driver.SQLite20Driver

using System;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using DentalConfig.Utils;
using System.Collections.Generic;
using System.Linq;

namespace SylaNex
{
    /// <summary>
    /// NHibernate connection settings: connection string plus dialect and driver class names, with
    /// helpers for SQLite paths, driver checks and statistics output.
    /// </summary>
    public class SQLSettings
    {
        private string _connectionString;

        public string ConnectionString
        {
            // Environment variables are substituted on every read, so the stored string keeps its
            // placeholders and the returned value can differ from the one set.
            get { return DentalConfig.Lookup.VariableSubstitutor.Environment.Replace(_connectionString); }
            set { _connectionString = value; }
        }

        // properties used to setup nhibernate
        public string SQLDialect { get; set; }
        public string DriverClass { get; set; }

        // properties used for sqlite saving and loading
        public static string DefaultDBFileName = "SylaNex_V3.sqlite";

        /// <summary>
        /// Creates the default settings.
        /// </summary>
        /// <param name="dbLocation">The db location.</param>
        /// <returns></returns>
        public static SQLSettings CreateDefaultSettings(string dbLocation)
        {
            // Example: dbLocation C:\Data gives "Data
            // Source=C:\Data\SylaNex_V3.sqlite;Version=3;BinaryGUID=False", plus ";BusyTimeout=…" if configured. A
            // trailing backslash in dbLocation is not removed.
            return new SQLSettings
            {
                ConnectionString = GetConnectionString(dbLocation + "\\" + DefaultDBFileName),
                SQLDialect = "NHibernate.Dialect.SQLiteDialect",
                DriverClass = "NHibernate.Driver.SQLite20Driver"
            };
        }

        public static string GetConnectionString(string dbFilePath)
        {
            // GUIDs are stored as text, as the data scripts (SylaNexDataGenerator) write them.
            var connectionString = string.Format("Data Source={0};Version=3;BinaryGUID=False", dbFilePath);
            // The dialect is passed as SQLite so this helper always applies the configured
            // timeout.
            return ApplySqliteBusyTimeout(connectionString, "NHibernate.Dialect.SQLiteDialect");
        }

        /// <summary>
        /// Applies the configured SQLite BusyTimeout option to a connection string if configured.
        /// If not configured, existing BusyTimeout settings are removed.
        /// </summary>
        /// <param name="connectionString">Base connection string.</param>
        /// <param name="sqlDialect">Used SQL dialect.</param>
        public static string ApplySqliteBusyTimeout(string connectionString, string sqlDialect)
        {
            // Null or empty strings, a null dialect and any dialect whose name lacks "sqlite"
            // (ignoring case) are returned unchanged.
            if (string.IsNullOrEmpty(connectionString) || sqlDialect == null || !sqlDialect.ToLowerInvariant().Contains("sqlite"))
            {
                return connectionString;
            }

            // An existing BusyTimeout entry is removed first, so repeated calls never add a second
            // one. Only entries preceded by ';' match; e.g. "Data Source=a.db; BusyTimeout=500"
            // becomes "Data Source=a.db".
            connectionString = Regex.Replace(connectionString, @";\s*BusyTimeout\s*=\s*\d+", "", RegexOptions.IgnoreCase);

            if (Config.ApplicationSettings.SqliteBusyTimeout.HasValue)
            {
                // The TimeSpan is truncated to whole milliseconds and written with invariant
                // culture; e.g. 2.5 seconds gives ";BusyTimeout=2500".
                long busyTimeoutSQLiteValueMs = (long)Config.ApplicationSettings.SqliteBusyTimeout.Value.TotalMilliseconds;
                connectionString = connectionString + ";BusyTimeout=" + busyTimeoutSQLiteValueMs.ToString( System.Globalization.CultureInfo.InvariantCulture);
            }
            return connectionString;
        }

        #region Database path setup behaviour for SQLite

        /// <summary>
        /// Extracts the Data Source path from an SQLite connection string.
        /// </summary>
        public static bool TryGetDataSourcePath(string connectionString, out string dataSourcePath)
        {
            // Returns false for null or blank input, a malformed string, or a missing or blank
            // Data Source. DbConnectionStringBuilder matches keys ignoring case.
            dataSourcePath = null;

            if (string.IsNullOrWhiteSpace(connectionString))
            {
                return false;
            }

            try
            {
                var builder = new System.Data.Common.DbConnectionStringBuilder
                {
                    ConnectionString = connectionString
                };

                if (builder.TryGetValue("Data Source", out object value))
                {
                    if (value is string stringValue && !string.IsNullOrWhiteSpace(stringValue))
                    {
                        dataSourcePath = stringValue;
                        return true;
                    }
                }
            }
            catch (ArgumentException)
            {
                // Invalid SQLite connection string, ignore
            }

            return false;
        }

        public static bool TryFixupConnectionStringForServerPath(SQLSettings settings, out string oldConnectionString,
                                                                 out string newConnectionString)
        {
            // replace \\  with // in connection string, to work on windows and linux
            Regex dsTerm = new Regex("(?<=Data Source=)([^;]*)(?=(;|$))");

            // The lookbehind needs exactly "Data Source=", case included and with no spaces around
            // '='; the match runs to the next ';' or the end. The string is read after environment
            // substitution, so a rewritten value written back no longer holds those variables.
            Match regMatch = dsTerm.Match(settings.ConnectionString);

            oldConnectionString = settings.ConnectionString;
            newConnectionString = String.Empty;

            if (regMatch.Success && TryFixupDataSourcePathForServerPath(regMatch.Value, out string newDataSourcePath))
            {
                newConnectionString = DentalConfig.Utils.RegExUtils.ReplaceWithLiteral(dsTerm, settings.ConnectionString, newDataSourcePath);
                settings.ConnectionString = newConnectionString;
            }

            // True only when the path was rewritten; then settings.ConnectionString has already
            // been replaced.
            return !String.IsNullOrEmpty(newConnectionString);
        }

        // Replace backslashes by forward slashes in server path when the path starts with double backslashes.
        internal static bool TryFixupDataSourcePathForServerPath(string dataSourcePath, out string newDataSourcePath)
        {
            // Only paths starting with two backslashes are rewritten; others return false with an
            // empty result. Example: \\\srv\db\x.sqlite becomes //srv/db/x.sqlite.
            if (!string.IsNullOrWhiteSpace(dataSourcePath) && dataSourcePath.StartsWith(@"\\", StringComparison.InvariantCultureIgnoreCase))
            {
                // strip one leading backslash from paths of format
                // "\\\xyz" -> "\\xyz"
                // This has to be done BEFORE replacing slashes with forward slashes
                if (dataSourcePath.StartsWith(@"\\\", StringComparison.InvariantCultureIgnoreCase))
                {
                    dataSourcePath = dataSourcePath.Substring(1);
                }

                // \\server\dir -> //server/dir
                newDataSourcePath = dataSourcePath.Replace('\\', '/');
                return true;
            }

            newDataSourcePath = string.Empty;
            return false;
        }

        #endregion

        /// <summary>
        /// Per dialect, driver classes to swap for a replacement; dialect lookup ignores case.
        /// MySql.Data moves to MySqlConnector, and the SqlClient drivers move to
        /// Microsoft.Data.SqlClient.
        /// </summary>
        static readonly Dictionary<string, List<Tuple<string, string>>> driverRemap =
          new Dictionary<string, List<Tuple<string, string>>>(StringComparer.InvariantCultureIgnoreCase)
          {
            { Dialects.MySql, new List<Tuple<string, string>>
               {
               new Tuple<string, string>(Drivers.MySqlData, Drivers.MySqlConnector)} },
            { Dialects.MsSql2000, new List<Tuple<string, string>>
               {
               new Tuple<string, string>(Drivers.System_Data_SqlClient, Drivers.Microsoft_Data_SqlClient)} },
            { Dialects.MsSql2005, new List<Tuple<string, string>>
               {
               new Tuple<string, string>(Drivers.System_Data_SqlClient, Drivers.Microsoft_Data_SqlClient)} },
            { Dialects.MsSql2008, new List<Tuple<string, string>>
               {
               new Tuple<string, string>(Drivers.System_Data_SqlClient, Drivers.Microsoft_Data_SqlClient),
               new Tuple<string, string>(Drivers.System_Data_SqlClient_2008, Drivers.Microsoft_Data_SqlClient)} },
            { Dialects.MsSql2012, new List<Tuple<string, string>>
               {
               new Tuple<string, string>(Drivers.System_Data_SqlClient, Drivers.Microsoft_Data_SqlClient),
               new Tuple<string, string>(Drivers.System_Data_SqlClient_2008, Drivers.Microsoft_Data_SqlClient)} },
            { Dialects.MsSqlAzure2008, new List<Tuple<string, string>>
               {
               new Tuple<string, string>(Drivers.System_Data_SqlClient, Drivers.Microsoft_Data_SqlClient),
               new Tuple<string, string>(Drivers.System_Data_SqlClient_2008, Drivers.Microsoft_Data_SqlClient)} }
          };

        /// <summary>
        /// SQLDialect must not be null, since the dictionary lookup rejects a null key. DriverClass
        /// is compared ignoring case; without a match the result is false and null.
        /// </summary>
        public bool IsDriverClassRemapRequired(out string newDriverClass)
        {
            newDriverClass = null;

            List<Tuple<string, string>> tupleList;

            if (driverRemap.TryGetValue(SQLDialect, out tupleList))
            {
                var tuple = tupleList?.FirstOrDefault(e => string.Equals(e.Item1, DriverClass, StringComparison.InvariantCultureIgnoreCase));
                if (tuple != null)
                {
                    newDriverClass = tuple.Item2;

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Spaces and underscores are removed and case lowered before matching, so "User ID",
        /// "Password", "PWD" and "Uid" all count. A null key is treated as empty.
        /// </summary>
        private static bool IsCredentialKey(string key)
        {
            string norm = (key ?? "").Replace(" ", "").Replace("_", "").ToLowerInvariant();
            return norm.Contains("pass")
                || norm.Contains("pwd")
                || norm.Contains("user")
                || norm == "uid"
                || norm.Contains("credential")
                || norm.Contains("secret")
                || norm.Contains("token");
        }

        /// <summary>
        /// Null when the connection string has no usable Data Source; the path is taken after
        /// environment substitution.
        /// </summary>
        public string DataSourceString
        {
            get
            {
                if (TryGetDataSourcePath(ConnectionString, out string dataSourcePath))
                {
                    return dataSourcePath;
                }
                return null;
            }
        }

        #region Stats Support

        /// <summary>
        /// Allowed driver classes per dialect for IsValidSettings. Unlike driverRemap, keys use the
        /// default case-sensitive comparer.
        /// </summary>
        private static readonly Dictionary<string, string[]> validData = new();

        static SQLSettings()
        {
            // Each list includes the remap targets as well, so settings that were already remapped
            // stay valid.
            validData.Add(Dialects.MsSql2000, new string[] { Drivers.System_Data_SqlClient, Drivers.Microsoft_Data_SqlClient });
            validData.Add(Dialects.MsSql2005, new string[] { Drivers.System_Data_SqlClient, Drivers.Microsoft_Data_SqlClient });
            validData.Add(Dialects.MsSql2008, new string[] { Drivers.System_Data_SqlClient, Drivers.System_Data_SqlClient_2008, Drivers.Microsoft_Data_SqlClient });
            validData.Add(Dialects.MsSql2012, new string[] { Drivers.System_Data_SqlClient, Drivers.System_Data_SqlClient_2008, Drivers.Microsoft_Data_SqlClient });
            validData.Add(Dialects.MsSqlAzure2008, new string[] { Drivers.System_Data_SqlClient, Drivers.System_Data_SqlClient_2008, Drivers.Microsoft_Data_SqlClient });
            validData.Add("NHibernate.Dialect.Oracle9Dialect", new string[] { "System.Data.OracleClient", "Oracle.Data.OracleClient" });
            validData.Add("NHibernate.Dialect.Oracle10Dialect", new string[] { "System.Data.OracleClient", "Oracle.Data.OracleClient" });
            validData.Add("NHibernate.JetDriver.JetDialect, NHibernate.JetDriver", new string[] { "NHibernate.JetDriver.JetDriver, NHibernate.JetDriver" });
            validData.Add("NHibernate.Dialect.FirebirdDialect", new string[] { "NHibernate.Driver.FirebirdClientDriver" });
            validData.Add("NHibernate.Dialect.PostgreSQLDialect", new string[] { "NHibernate.Driver.NpgsqlDriver" });
            validData.Add("NHibernate.Dialect.PostgreSQL81Dialect", new string[] { "NHibernate.Driver.NpgsqlDriver" });
            validData.Add("NHibernate.Dialect.PostgreSQL82Dialect", new string[] { "NHibernate.Driver.NpgsqlDriver" });
            validData.Add("NHibernate.Dialect.PostgreSQL83Dialect", new string[] { "NHibernate.Driver.NpgsqlDriver" });
            validData.Add("NHibernate.Dialect.DB2Dialect", new string[] { "NHibernate.Driver.OdbcDriver" });
            validData.Add("NHibernate.Dialect.SQLiteDialect", new string[] { "NHibernate.Driver.SQLite20Driver" });
            validData.Add(Dialects.MySql, new string[] { Drivers.MySqlData, Drivers.MySqlConnector });
        }

        /// <summary>
        /// Valid only when the dialect is listed and DriverClass equals one of its drivers exactly,
        /// case included; a null DriverClass never matches.
        /// </summary>
        public bool IsValidSettings()
        {
            // Bypass SQL driver validation if configured
            if (Config.ApplicationSettings.IgnoreSQLSettingsConsistencyCheck)
            {
                return true;
            }

            if (SQLDialect == null)
            {
                return false;
            }

            bool res = true;

            var isSQLDriverRegistered = validData.ContainsKey(SQLDialect);

            res &= isSQLDriverRegistered;

            if (isSQLDriverRegistered)
            {
                res &= validData[SQLDialect].FirstOrDefault(driver => driver.Equals(DriverClass)) != null;
            }
            return res;
        }


        /// <summary> A dictionary of name value pairs in Connection String </summary>
        [XmlIgnore]
        public SortedDictionary<string, string> ConnectionStringKeyValuesSorted
        {
            get
            {
                // Splits on every ';' without regard to quotes, so a value containing ';' is cut
                // there. A later duplicate key overwrites an earlier one, and keys differing only
                // in case stay separate.
                var connectionStringKeyValues = new SortedDictionary<string, string>();

                var connectionString = ConnectionString;
                if (!string.IsNullOrWhiteSpace(connectionString))
                {
                    var keyValuePairs = connectionString.Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (var keyValuePair in keyValuePairs)
                    {
                        try
                        {
                            // Skips parts with no '=' and parts beginning with '='; everything
                            // after the first '=' is the value.
                            var idx = keyValuePair.IndexOf('=');
                            if (idx <= 0)
                            {
                                continue;
                            }
                            var key = keyValuePair.Substring(0, idx).Trim();
                            if (string.IsNullOrWhiteSpace(key))
                            {
                                continue;
                            }
                            var value = keyValuePair.Substring(idx + 1).Trim();
                            connectionStringKeyValues[key] = value;
                        }
                        catch
                        {
                            continue;
                        }
                    }
                }
                return connectionStringKeyValues;
            }
        }

        /// <summary>
        /// Returns a connection string where  confidential or not meaningfull data is filtered out.
        /// Intended to use in statistics.
        /// </summary>
        /// <returns>filtered connection string, e.g. "sqlConfigWizardVersion=3.6.11965.15000; usePlugInSettings=True; sqlDialect=NHibernate.Dialect.SQLiteDialect; driverClass=NHibernate.Driver.SQLite20Driver; connectionString=Data Source=%SITEDATASTORAGEPATH%/SylaNex_V3.sqlite"
        /// </returns>
        [XmlIgnore]
        public string ConnectionStringUnconfidentiallyFilteredForStatistics
        {
            get
            {
                try
                {
                    // Output follows the sorted key order, not the written order, and every entry
                    // ends with "; ", including the last.
                    var connectionStringKeyValues = ConnectionStringKeyValuesSorted;
                    if (connectionStringKeyValues == null || connectionStringKeyValues.Count == 0)
                    {
                        return "";
                    }
                    var filteredConnectionString = "";

                    foreach (string key in connectionStringKeyValues.Keys)
                    {
                        var curKey = key;
                        var curValue = connectionStringKeyValues[key];
                        // Entries with blank values are left out entirely.
                        if (string.IsNullOrWhiteSpace(curValue))
                        {
                            continue;
                        }
                        // Data Source paths are masked before output; e.g. with DataStoragePath
                        // C:\Data, C:\Data\SylaNex_V3.sqlite becomes
                        // %DataStoragePath%\SylaNex_V3.sqlite. Other paths are made relative to
                        // AppDir where possible.
                        if (curKey.ToLowerInvariant().StartsWith("Data Source", StringComparison.InvariantCultureIgnoreCase))
                        {
                            try
                            {
                                if (curValue.StartsWith(Config.ApplicationSettings.DataStoragePath, StringComparison.InvariantCultureIgnoreCase))
                                {
                                    curValue = curValue.Replace(Config.ApplicationSettings.DataStoragePath, "%DataStoragePath%");
                                }
                                else
                                {
                                    curValue = DentalConfig.ConfigBase.MakePathRelativeToOrReturnOriginal(curValue, Config.ApplicationSettings.AppDir, 2);
                                }
                            }
                            catch { }//value remains unchanged
                        }

                        // Keys matched by IsCredentialKey are dropped whatever their value, so
                        // user names and passwords are not written to the statistics string.
                        if (IsCredentialKey(curKey))
                        {
                            continue;
                        }

                        filteredConnectionString += curKey + "=" + curValue + "; ";
                    }
                    return filteredConnectionString;
                }
                catch (Exception exc)
                {
                    // Any exception is traced and an empty string returned, so reading this
                    // property does not throw.
                    System.Diagnostics.Trace.WriteLine("GetConnectionStringUnconfidentiallyFilteredForStatistics exc:" + exc);
                }
                return "";
            }
        }

        /// <summary>
        /// A static class containing a list of string constants of known SQL dialects.
        /// This can be useful if one wants to check what dialect the user has configured.
        /// </summary>
        public static class Dialects
        {
            /// <summary>
            /// Constant for the MySQL dialect.
            /// </summary>
            public const string MySql = "NHibernate.Dialect.MySQLDialect";

            /// <summary>
            /// Constant for the Microsoft SQL Server 2000 dialect.
            /// </summary>
            public const string MsSql2000 = "NHibernate.Dialect.MsSql2000Dialect";

            /// <summary>
            /// Constant for the Microsoft SQL Server 2005 dialect.
            /// </summary>
            public const string MsSql2005 = "NHibernate.Dialect.MsSql2005Dialect";

            /// <summary>
            /// Constant for the Microsoft SQL Server 2008 dialect.
            /// </summary>
            public const string MsSql2008 = "NHibernate.Dialect.MsSql2008Dialect";

            /// <summary>
            /// Constant for the Microsoft SQL Server 2012 dialect.
            /// </summary>
            public const string MsSql2012 = "NHibernate.Dialect.MsSql2012Dialect";

            /// <summary>
            /// Constant for the Microsoft SQL Server Azure 2008 dialect.
            /// </summary>
            public const string MsSqlAzure2008 = "NHibernate.Dialect.MsSqlAzure2008Dialect";
        }

        /// <summary>
        /// A static class containing a list of string constants of known SQL drivers.
        /// This can be useful if one wants to check what driver the user has configured.
        /// </summary>
        public static class Drivers
        {
            /// <summary>
            /// Constant for the MySQL-Data driver.
            /// </summary>
            public const string MySqlData = "NHibernate.Driver.MySqlDataDriver";

            /// <summary>
            /// Constant for the MySQL Connector driver.
            /// </summary>
            public const string MySqlConnector = "NHibernate.Driver.MySqlConnector.MySqlConnectorDriver, NHibernate.Driver.MySqlConnector";

            /// <summary>
            /// Constant for the .NET System.Data.SqlClient driver.
            /// </summary>
            public const string System_Data_SqlClient = "NHibernate.Driver.SqlClientDriver";

            /// <summary>
            /// Constant for the .NET System.Data.SqlClient driver for SQL Server 2008.
            /// </summary>
            public const string System_Data_SqlClient_2008 = "NHibernate.Driver.Sql2008ClientDriver";

            /// <summary>
            /// Constant for the Microsoft.Data.SqlClient driver.
            /// </summary>
            public const string Microsoft_Data_SqlClient = "NHibernate.Driver.MicrosoftDataSqlClientDriver";
        }

        #endregion




    }
}
