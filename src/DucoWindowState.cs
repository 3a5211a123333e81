namespace DucoUI
{
    /// <summary>
    /// The mode a record window or control is in; other spellings are aliases.
    /// EDIT_RINGER and UPDATE_TOWER_PROG are the modes in which a ringer row takes input.
    /// </summary>
    public enum DucoWindowState
    {
        VIEW,
        view = VIEW,
        kStateView = VIEW,
        TNormalWindow = VIEW,

        EDIT,
        edit = EDIT,
        kStateEdit = EDIT,
        TNewFromContextEdit = EDIT,

        NEW,
        create = NEW,
        kStateNew = NEW,
        TNewWindow = NEW,

        FROMDOWNLOAD,
        EDIT_RINGER,
        UPDATE_TOWER_PROG,
    }
}
