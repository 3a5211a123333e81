namespace DucoUI
{
    /// <summary>One ringer in a ringer list: the name shown and the ringer's id.</summary>
    public class RingerItem
    {
        private string displayName;
        private readonly uint id;

        public RingerItem(string name, uint ringerId)
        {
            displayName = name;
            id = ringerId;
        }

        public ulong Id() => id;

        public string DisplayName() => displayName;

        public void SetDisplayName(string name) => displayName = name;

        public override string ToString() => displayName;
    }
}
