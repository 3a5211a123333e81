using System;

namespace Duco
{
    /// <summary>The picture store of a database, as the picture list reaches it from the database's address.</summary>
    public unsafe struct PictureDatabase
    {
        private readonly RingingDatabase* database;

        public PictureDatabase(ref IntPtr ringingDatabase)
        {
            database = (RingingDatabase*)ringingDatabase;
        }

        public RingingDatabaseData Database => database->Data;
    }
}
