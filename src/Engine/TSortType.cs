/*
 * Seven sort kinds, numbered 0 to 6, each with many names; as the values are implicit, each kind's
 * first name takes one more than the alias just above it, so COUNT_SORT is 1 because sUnknown is
 * 0.
 */
namespace Duco
{
    /// <summary>
    /// How a table column sorts; the screens spell each way several ways, and every other
    /// spelling is an alias of the first name, so DucoTableSorter's cases see them all.
    /// </summary>
    public enum TSortType
    {
        /// <summary>
        /// Aliases are the same constant, so a switch may name only one of them per kind; a second
        /// case label would not compile.
        /// </summary>
        STRING_SORT,
        Alphabetic = STRING_SORT,
        EString = STRING_SORT,
        ENocaseString = STRING_SORT,
        SORT_BY_NAME = STRING_SORT,
        Sort_ByName = STRING_SORT,
        SORT_TYPE_ALPHABET_NAME = STRING_SORT,
        /// <summary>
        /// A sort type given as none or unknown sorts as text.
        /// </summary>
        SORT_TYPE_NONE = STRING_SORT,
        TeMethodShortName = STRING_SORT,
        TePealShortName = STRING_SORT,
        EMethodsSorter = STRING_SORT,
        article = STRING_SORT,
        eSurname = STRING_SORT,
        kSortString = STRING_SORT,
        sCompositionName = STRING_SORT,
        sUnknown = STRING_SORT,

        COUNT_SORT,
        Numeric = COUNT_SORT,
        EInt = COUNT_SORT,
        EInteger = COUNT_SORT,
        ELong = COUNT_SORT,
        ENumber = COUNT_SORT,
        EUintSorter = COUNT_SORT,
        SORT_BY_COUNT = COUNT_SORT,
        SORT_BY_NUMBER = COUNT_SORT,
        SORT_BY_METHOD_SERIES_ID = COUNT_SORT,
        ST_Number = COUNT_SORT,
        Sort_ByNoOfMethods = COUNT_SORT,
        StCirclingCallsCount = COUNT_SORT,
        eRowId = COUNT_SORT,
        eScore = COUNT_SORT,
        kSortInt = COUNT_SORT,
        numberOfAlphabets = COUNT_SORT,

        DATE_SORT,
        EDate = DATE_SORT,
        EDateSorter = DATE_SORT,
        SORT_BY_DATE = DATE_SORT,
        ST_Date = DATE_SORT,
        TePealDate = DATE_SORT,

        FLOAT_SORT,
        TeDouble = FLOAT_SORT,

        TIME_SORT,
        kSortTime = TIME_SORT,

        DISTANCE_SORT,

        HEADER_CELL_SORT,
        /// <summary>
        /// Equals 6, the count of kinds before it, numbered 0 through 5.
        /// </summary>
        ENumberOfSortTypes = HEADER_CELL_SORT,
    }
}
