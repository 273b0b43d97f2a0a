/*
 * Holds database connection settings for NHibernate: a connection string plus dialect and driver
 * class names. CreateDefaultSettings builds a SQLite setup. IsValidSettings checks a dialect and
 * driver pair against the static validData table, and IsDriverClassRemapRequired looks up
 * replacement drivers in driverRemap for MySQL and SQL Server dialects. The remaining read-only
 * properties split the connection string into key/value pairs, either to find the data source or
 * to build a display string with credentials left out. Both static tables are filled once, when
 * the type is first used, and are only read afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Diagnostics;
using SylaNex.Utils;
using DentalConfig.Lookup;

namespace SylaNex
{
    public class SQLSettings
    {
        private string _connectionString;

        public static string DefaultDBFileName = "SylaNex_V3.sqlite";

        /// <summary>
        /// Every read passes the stored value through VariableSubstitutor.Environment.Replace, so
        /// the getter can return a different string from the one set. Each property below that
        /// reads ConnectionString sees this substituted form.
        /// </summary>
        public string ConnectionString
        {
            get { return DentalConfig.Lookup.VariableSubstitutor.Environment.Replace(_connectionString); }
            set { _connectionString = value; }
        }

        /// <summary>
        /// Dialect type names; all six are keys of both driverRemap and validData.
        /// </summary>
        public static class Dialects
        {
            public const string MySql = "NHibernate.Dialect.MySQLDialect";

            public const string MsSql2000 = "NHibernate.Dialect.MsSql2000Dialect";
            public const string MsSql2005 = "NHibernate.Dialect.MsSql2005Dialect";
            public const string MsSql2008 = "NHibernate.Dialect.MsSql2008Dialect";

            public const string MsSql2012 = "NHibernate.Dialect.MsSql2012Dialect";
            public const string MsSqlAzure2008 = "NHibernate.Dialect.MsSqlAzure2008Dialect";
        }

        public static class Drivers
        {
            public const string MySqlData = "NHibernate.Driver.MySqlDataDriver";
            /// <summary>
            /// Unlike the other names this one is assembly-qualified, giving the type and then the
            /// assembly. IsValidSettings compares driver names ordinally, so a stored DriverClass
            /// must carry the same suffix to pass.
            /// </summary>
            public const string MySqlConnector = "NHibernate.Driver.MySqlConnector.MySqlConnectorDriver, NHibernate.Driver.MySqlConnector";

            public const string System_Data_SqlClient = "NHibernate.Driver.SqlClientDriver";
            public const string System_Data_SqlClient_2008 = "NHibernate.Driver.Sql2008ClientDriver";

            public const string Microsoft_Data_SqlClient = "NHibernate.Driver.MicrosoftDataSqlClientDriver";
        }

        public string SQLDialect { get; set; }
        public string DriverClass { get; set; }

        /// <summary>
        /// dbLocation is joined with a backslash, e.g. "D:\data" gives Data
        /// Source=D:\data\SylaNex_V3.sqlite;Version=3. DefaultDBFileName is read at call time, and
        /// the SQLite dialect and driver set here form a pair listed in validData.
        /// </summary>
        public static SQLSettings CreateDefaultSettings(string dbLocation)
        {
            return new SQLSettings()
            {
                ConnectionString = GetConnectionString(dbLocation + @"\" + DefaultDBFileName),
                SQLDialect = "NHibernate.Dialect.SQLiteDialect",
                DriverClass = "NHibernate.Driver.SQLite20Driver",
            };
        }
        public static string GetConnectionString(string dbFilePath)
        {
            // Example: "C:\db\SylaNex_V3.sqlite" gives "Data
            // Source=C:\db\SylaNex_V3.sqlite;Version=3".
            return string.Format("Data Source={0};Version=3", dbFilePath);
        }

        /// <summary>
        /// Maps each accepted dialect name to the driver names allowed with it. Keys use the
        /// default case-sensitive comparer, unlike driverRemap.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, string[]> validData = new System.Collections.Generic.Dictionary<string, string[]>();

        /// <summary>
        /// List of remapings when driver options supported previously are not supported anymore.
        /// </summary>
        static readonly Dictionary<string, List<Tuple<string,string>>> driverRemap = new (StringComparer.InvariantCultureIgnoreCase)
        {
            [Dialects.MySql] = new List<Tuple<string, string>>
            {
                Tuple.Create(Drivers.MySqlData, Drivers.MySqlConnector)
            },
            [Dialects.MsSql2000] = new List<Tuple<string, string>>
            {
                Tuple.Create(Drivers.System_Data_SqlClient, Drivers.Microsoft_Data_SqlClient)
            },
            [Dialects.MsSql2005] = new List<Tuple<string, string>>
            {
                Tuple.Create(Drivers.System_Data_SqlClient, Drivers.Microsoft_Data_SqlClient)
            },
            [Dialects.MsSql2008] = new List<Tuple<string, string>>
            {
                Tuple.Create(Drivers.System_Data_SqlClient, Drivers.Microsoft_Data_SqlClient),
                Tuple.Create(Drivers.System_Data_SqlClient_2008, Drivers.Microsoft_Data_SqlClient),
            },
            [Dialects.MsSql2012] = new List<Tuple<string, string>>
            {
                Tuple.Create(Drivers.System_Data_SqlClient, Drivers.Microsoft_Data_SqlClient),
                Tuple.Create(Drivers.System_Data_SqlClient_2008, Drivers.Microsoft_Data_SqlClient),
            },
            [Dialects.MsSqlAzure2008] = new List<Tuple<string, string>>
            {
                Tuple.Create(Drivers.System_Data_SqlClient, Drivers.Microsoft_Data_SqlClient),
                Tuple.Create(Drivers.System_Data_SqlClient_2008, Drivers.Microsoft_Data_SqlClient),
            },
        };
        /// <summary>
        /// Runs after the static field initializers, so validData already exists before these Add
        /// calls. Add throws on a repeated key, so each dialect may appear once. Every driver that
        /// driverRemap maps to is listed here for its dialect, so a remapped setting can pass
        /// IsValidSettings.
        /// </summary>
        static SQLSettings()
        {
            validData.Add(Dialects.MsSql2000, new[] { Drivers.System_Data_SqlClient, Drivers.Microsoft_Data_SqlClient });
            validData.Add(Dialects.MsSql2005, new[] { Drivers.System_Data_SqlClient, Drivers.Microsoft_Data_SqlClient });
            validData.Add(Dialects.MsSql2008, new[] { Drivers.System_Data_SqlClient, Drivers.System_Data_SqlClient_2008, Drivers.Microsoft_Data_SqlClient });
            validData.Add(Dialects.MsSql2012, new[] { Drivers.System_Data_SqlClient, Drivers.System_Data_SqlClient_2008, Drivers.Microsoft_Data_SqlClient });
            validData.Add(Dialects.MsSqlAzure2008, new[] { Drivers.System_Data_SqlClient, Drivers.System_Data_SqlClient_2008, Drivers.Microsoft_Data_SqlClient });
            validData.Add("NHibernate.Dialect.Oracle9Dialect", new[] { "System.Data.OracleClient", "Oracle.Data.OracleClient" });
            validData.Add("NHibernate.Dialect.Oracle10Dialect", new[] { "System.Data.OracleClient", "Oracle.Data.OracleClient" });
            validData.Add("NHibernate.JetDriver.JetDialect, NHibernate.JetDriver", new[] { "NHibernate.JetDriver.JetDriver, NHibernate.JetDriver" });
            validData.Add("NHibernate.Dialect.FirebirdDialect", new[] { "NHibernate.Driver.FirebirdClientDriver" });
            validData.Add("NHibernate.Dialect.PostgreSQLDialect", new[] { "NHibernate.Driver.NpgsqlDriver" });
            validData.Add("NHibernate.Dialect.PostgreSQL81Dialect", new[] { "NHibernate.Driver.NpgsqlDriver" });
            validData.Add("NHibernate.Dialect.PostgreSQL82Dialect", new[] { "NHibernate.Driver.NpgsqlDriver" });
            validData.Add("NHibernate.Dialect.PostgreSQL83Dialect", new[] { "NHibernate.Driver.NpgsqlDriver" });
            validData.Add("NHibernate.Dialect.DB2Dialect", new[] { "NHibernate.Driver.OdbcDriver" });
            validData.Add("NHibernate.Dialect.SQLiteDialect", new[] { "NHibernate.Driver.SQLite20Driver" });
            validData.Add(Dialects.MySql, new[] { Drivers.MySqlData, Drivers.MySqlConnector });
        }

        /// <summary>
        /// Returns true without any check when IgnoreSQLSettingsConsistencyCheck is set. Otherwise
        /// dialect and driver must both match a validData entry exactly, case included.
        /// SQLiteDialect with SQLite20Driver passes, MySQLDialect with SqlClientDriver fails, and a
        /// null or unknown dialect or a null driver fails.
        /// </summary>
        public bool IsValidSettings()
        {
            if (Config.ApplicationSettings.IgnoreSQLSettingsConsistencyCheck)
                return true;

            if (SQLDialect == null)
                return false;

            bool ret = true;

            if (validData.ContainsKey(SQLDialect))
            {
                // key is valid
                ret &= true;

                string validDriver = (from driver in validData[SQLDialect] where driver.Equals(DriverClass) select driver).FirstOrDefault();
                // driverclass is valid for given dialect
                ret &= (validDriver != null);
            }
            else
            {
                // key is not valid so no valid driverclass exists for the dialect
                ret &= false;
            }
            return ret;
        }

		/// <summary>
		/// Dialect and driver are matched ignoring case. E.g. MsSql2008Dialect with
		/// Sql2008ClientDriver sets newDriverClass to MicrosoftDataSqlClientDriver and returns
		/// true; a dialect without an entry, or a driver not in its list, returns false with
		/// newDriverClass null.
		/// </summary>
		public bool IsDriverClassRemapRequired(out string newDriverClass)
		{
            newDriverClass = null;

            // SQLDialect must not be null here, since a Dictionary lookup with a null key throws.
            if (!driverRemap.TryGetValue(SQLDialect, out var possibleRemappings))
                return false; // nothing to remap for this dialect

            // The first pair whose old driver matches wins; no list names the same old driver
            // twice.
            var p = possibleRemappings?.FirstOrDefault(e => string.Equals(e.Item1, DriverClass, StringComparison.InvariantCultureIgnoreCase));

            if (p != null)
            {
                newDriverClass = p.Item2;
                return true;
            }
            return false;
		}

        /// <summary>
        /// Gets the datasource as found in the ConnectionString or NULL if none found.
        /// </summary>
        public string DataSourceString
        {
            get
            {
                if (string.IsNullOrEmpty(ConnectionString))
                    return null;

                // Entries are split on ';' without trimming, so a space before Data Source or
                // around '=' gives no match. E.g. "Data Source=C:\db\a.sqlite;Version=3" returns
                // "C:\db\a.sqlite"; the first matching entry wins.
                foreach (string keyValue in ConnectionString.Split(new[] {";"}, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (keyValue.ToLowerInvariant().StartsWith("Data Source=", StringComparison.InvariantCultureIgnoreCase))
                        return keyValue.Substring("Data Source=".Length);
                }

                return null;
            }
        }


        // start of stuff for splitting the connection string
        // so we can display it more readably

        /// <summary>
        /// Takes the current ConnectionString as INPUT and distributes the keyValues into a new sorted Dictionary
        /// </summary>
        [XmlIgnore]
        public SortedDictionary<string,string> ConnectionStringKeyValuesSorted 
        {
            get
            {
                // A new dictionary is built on each read, so changing it never alters
                // ConnectionString.
                SortedDictionary<string, string> connectionStringEntries = new SortedDictionary<string, string>();

                string localConnectionString = this.ConnectionString;

                if (!string.IsNullOrWhiteSpace(localConnectionString))
                {
                    foreach (string keyValue in localConnectionString.Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        try
                        {
                            // Only the first '=' splits key from value, so "Password=a=b" gives
                            // key "Password" and value "a=b". An entry with no '=' or starting
                            // with '=' is skipped.
                            int posStartKeyValueSplitter = keyValue.IndexOf("=");

                            if (posStartKeyValueSplitter <= 0)
                                continue;

                            string key = keyValue.Substring(0, posStartKeyValueSplitter).Trim();
                            if (string.IsNullOrWhiteSpace(key))
                                continue;

                            string value = keyValue.Substring(posStartKeyValueSplitter + 1).Trim();

                            // The indexer is used instead of Add, so a repeated key keeps its last
                            // value rather than throwing. Keys compare case-sensitively, so "Data
                            // Source" and "data source" stay separate entries.
                            connectionStringEntries[key] = value;

                        }
                        catch { continue; }
                    }
                }

                return connectionStringEntries;
            }

        } // eo get ConnectionStringKeyValuesSorted

        /// <summary>
        /// Gets the human readable ConnectionString but without username/password.
        /// </summary>
        [XmlIgnore]
        public string ConnectionStringUnconfidentiallyFilteredForStatistics
        {
            // Keys containing "user" or "pass", keys named "uid" or "pwd", and empty values are
            // left out. A data source path
            // under DataStoragePath becomes "%DataStoragePath%". Any error gives "" so statistics
            // never throw.
            get
            {
                try
                {
                    SortedDictionary<string, string> connectionStringKeyValues = this.ConnectionStringKeyValuesSorted;

                    if (connectionStringKeyValues == null || connectionStringKeyValues.Count == 0)
                        return "";

                    string statisticsCleanedUpStr = "";

                    // Keys come in sorted order. E.g. "Data
                    // Source=C:\data\x.sqlite;Version=3;Password=p" with DataStoragePath C:\data
                    // gives "Data Source=%DataStoragePath%\x.sqlite; Version=3; ", where each kept
                    // pair ends in "; ".
                    foreach (string key in connectionStringKeyValues.Keys)
                    {
                        string tmpKey = key;
                        string tmpValue = connectionStringKeyValues[key];

                        if (string.IsNullOrWhiteSpace(tmpValue))
                            continue;

                        // Matches any key starting with "Data Source", ignoring case; the path is
                        // rewritten before the credential check below.
                        if (tmpKey.ToLowerInvariant().StartsWith("Data Source", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // If the lookup or rewrite throws, the empty catch keeps tmpValue as
                            // it stood, so the pair is still listed.
                            try
                            {
                                if (tmpValue.StartsWith(Config.ApplicationSettings.DataStoragePath, StringComparison.InvariantCultureIgnoreCase))
                                {
                                    tmpValue = tmpValue.Replace(Config.ApplicationSettings.DataStoragePath, ("%DataStoragePath%"));
                                }
                                else
                                {
                                    // Scan for 1st parent dir of the passed arg, that has a sub-dir (named)
                                    tmpValue = Config.MakePathRelativeToOrReturnOriginal(tmpValue, Config.ApplicationSettings.AppDir, 2);
                                }
                            }
                            catch { ; }
                        }

                        if (tmpKey.ToLowerInvariant().Contains("user") || tmpKey.ToLowerInvariant().Contains("pass")
                            || tmpKey.Equals("uid", StringComparison.InvariantCultureIgnoreCase) || tmpKey.Equals("pwd", StringComparison.InvariantCultureIgnoreCase))
                            continue;

                        statisticsCleanedUpStr += $"{tmpKey}={tmpValue}; ";
                    }

                    return statisticsCleanedUpStr;
                }
                catch (Exception exc)
                {
                    // The exception text goes only to Trace output.
                    System.Diagnostics.Trace.WriteLine("GetConnectionStringUnconfidentiallyFilteredForStatistics exc:" + exc);

                    return "";
                }

            }

        } // eo get ConnectionStringUnconfidentiallyFilteredForStatistics

        // end of stuff for splitting the connection string
        // so we can display it more readably

    }
}
