using Duco;

namespace DucoUI
{
	internal class SingleTowerCirclingUIArgs
	{
		public unsafe ObjectId* towerId;

		public bool includeLinked;

		public uint orderNumber;

		public unsafe ObjectId* ringId;

		public unsafe ObjectId* methodId;

		public bool conducted;
	}
	internal class ImportSingleMethodUIArgs
	{
		public uint stage;

		public string methodDatabaseFilename;

		public string filterText;
	}
}
