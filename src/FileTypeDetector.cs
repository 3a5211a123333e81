/*
 * Classifies an import file by its name and, failing that, by probing it as an Access database
 * over ODBC. FileType first checks four extensions ignoring case. Any other name is opened with
 * the Access ODBC driver, and either the error from opening or the tables present decide the type.
 * CheckTableExists only works after FileType has opened the connection, which stays in the field
 * until Dispose closes it.
 */
using System;
using System.Data.Odbc;
using Duco;
namespace DucoUI
{
    internal class FileTypeDetector : IDisposable
    {

        /// <summary>
        /// Set by FileType to the connection it last opened; null until then.
        /// </summary>
        protected OdbcConnection connection;
        /// <summary>
        /// Only the disposing path closes the connection; a call with false does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                {
                  CloseConnection();
                }
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
        public FileTypeDetector()
        {
        }
        private void CloseConnection()
        {
            var existingConnection = connection;
            if (existingConnection != null)
            {
              existingConnection.Close();
            }
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Extensions are tested with EndsWith under the current culture, ignoring case, so
        /// "Peals.PBR" gives EPealbasePBR. A name ending in none of the four is treated as a
        /// database file.
        /// </summary>
        public TFileType FileType(string fileName)
        {
            if (fileName.EndsWith(".pbr", StringComparison.CurrentCultureIgnoreCase))
            {
                GC.KeepAlive(this);
                return TFileType.EPealbasePBR;
            }
            else if (fileName.EndsWith(".tsv", StringComparison.CurrentCultureIgnoreCase))
            {
                GC.KeepAlive(this);
                return TFileType.EPealbaseTSV;
            }
            else if (fileName.EndsWith(".csv", StringComparison.CurrentCultureIgnoreCase))
            {
                GC.KeepAlive(this);
                return TFileType.ECSV;
            }
            else if (fileName.EndsWith(".plf", StringComparison.CurrentCultureIgnoreCase))
            {
                GC.KeepAlive(this);
                return TFileType.EWinRkSql;
            }
            else
            {
                OdbcConnection connection1;
                try
                {
                    string connectionOptions = ";provider=SQLOLEDB;User Id=;Password=";
                    // The file name becomes the DBQ value of the Access driver's connection
                    // string.
                    connection1 = new OdbcConnection(@"Driver={Microsoft Access Driver (*.mdb)};" + "DBQ=" + fileName + connectionOptions);
                    // Stored before Open so that Dispose can still close it if Open throws.
                    connection = connection1;
                    connection1.Open();
                }
                catch (OdbcException ex)
                {
                    // Only this one error code from a failed open is taken as an Access 2007 file;
                    // any other ODBC failure gives EUnknown.
                    if (ex.ErrorCode == unchecked((int)0x80131937))
                    {
                        System.GC.KeepAlive(this);
                        return TFileType.EWinRkAccess2007;
                    }
                    else
                    {
                        System.GC.KeepAlive(this);
                        return TFileType.EUnknown;
                    }
                }
                // A table named "Version 3" marks the 2004 layout and is tested first. Otherwise
                // all five named tables must exist for the 1998 layout, and the && chain stops at
                // the first one missing.
                if (CheckTableExists("Version 3"))
                {
                    System.GC.KeepAlive(this);
                    return TFileType.EWinRkAccess2004;
                }
                else if (CheckTableExists("Composers")
                  && CheckTableExists("Peals")
                  && CheckTableExists("Ringers")
                  && CheckTableExists("Societies")
                  && CheckTableExists("Towers"))
                {
                    System.GC.KeepAlive(this);
                    return TFileType.EWinRkAccess1998;
                }
                else
                {
                    System.GC.KeepAlive(this);
                    return TFileType.EUnknown;
                }
            }
        }
        /// <summary>
        /// Treats its argument as a table name. The name is wrapped in double quotes with inner
        /// quotes doubled, and null becomes empty. The table counts as present if SELECT COUNT(*)
        /// runs, so "Version 3" becomes SELECT COUNT(*) FROM "Version 3". Any OdbcException, such
        /// as one for a missing table, gives false.
        /// </summary>
        protected bool CheckTableExists(string fileName)
        {
            try
            {
                var command = connection.CreateCommand();
                command.CommandText =
                  "SELECT COUNT(*) FROM \"" + (fileName ?? string.Empty).Replace("\"", "\"\"") + "\"";
                command.ExecuteScalar();
                System.GC.KeepAlive(this);
                return true;
            }
            catch (OdbcException)
            {
                System.GC.KeepAlive(this);
                return false;
            }
        }
  }
}
