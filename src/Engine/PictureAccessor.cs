using System.Collections.Generic;

namespace Duco
{
    /// <summary>
    /// Walks and changes the picture store: the first and last pictures, the performances that
    /// show a picture, and deleting pictures together with every link to them.
    /// </summary>
    public sealed class PictureAccessor
    {
        private readonly RingingDatabaseData database;

        public PictureAccessor(ref PictureDatabase pictures)
        {
            database = pictures.Database;
        }

        public unsafe bool findFirstPicture(ref ObjectId id, bool setIndex)
        {
            fixed (ObjectId* first = &id)
                return database.Pictures.First(first);
        }

        public unsafe bool findLastPicture(ref ObjectId id, bool setIndex)
        {
            fixed (ObjectId* last = &id)
                return database.Pictures.Last(last);
        }

        public List<uint> PerformancesUsing(uint pictureId) => ObjectReferences.PerformancesUsing(database, pictureId);

        /// <summary>The pictures that no performance or tower shows.</summary>
        public List<uint> UnusedPictures() => ObjectReferences.Unused(database, TObjectType.EPictureObject);

        public void DeletePictures(ICollection<uint> pictureIds) => ObjectReferences.Delete(database, TObjectType.EPictureObject, pictureIds);
    }
}
