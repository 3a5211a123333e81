namespace Duco
{
    /// <summary>The field a search and replace changes, named as the screen offers it without the colon ("Peal: Composer").</summary>
    public enum ChangeType
    {
        PealAssociation,
        PealComposer,
        PealFootnotes,
        MethodName,
        MethodType,
        TowerName,
        TowerCity,
    }
}
