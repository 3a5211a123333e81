namespace Duco
{
    /// <summary>
    /// The kinds of object the database holds. The screens spell each kind several ways; every
    /// other spelling is an alias of the first name, so every switch sees them alike.
    /// </summary>
    public enum TObjectType
    {
        ENoObject = 0,
        NoType = ENoObject,

        kPeal,
        EPeal = kPeal,
        ePeal = kPeal,
        PEALTYPE = kPeal,
        kObjTypePeal = kPeal,
        ERinging = kPeal,
        EPealBase = kPeal,
        EPerformanceObject = kPeal,

        kMethod,
        EMethod = kMethod,
        eMethod = kMethod,
        TMethod = kMethod,
        tMethod = kMethod,
        otReferenceMethod = kMethod,
        EMethodObject = kMethod,

        kMethodSeries,
        EMethodSeries = kMethodSeries,
        eMethodSeries = kMethodSeries,
        METHOD_SERIES = kMethodSeries,
        otMethodSeries = kMethodSeries,

        kTower,
        ETower = kTower,
        eTower = kTower,
        otTower = kTower,

        ERing,

        kRinger,
        ERinger = kRinger,
        kObjTypeRinger = kRinger,
        otRinger = kRinger,

        kComposition,
        eComposition = kComposition,
        otComposition = kComposition,
        oCompositionObject = kComposition,

        kAssociation,
        TAssociation = kAssociation,
        otAssociationBell = kAssociation,

        EPictureObject,
        kFile = EPictureObject,

        kTouch,
        EMethodInstance,
        EOrderName,

        EAllObjects,
        ALL_OBJECTS = EAllObjects,
        tLastUpdate = EAllObjects,
    }
}
