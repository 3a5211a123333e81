using Duco;

namespace DucoUI
{
    /// <summary>
    /// Engine calls that the screens make through free functions rather than through an object.
    /// </summary>
    public static unsafe class NativeMethods
    {
        /// <summary>The treble's path is drawn where the settings ask for it and the treble is a hunt bell, home at each lead end.</summary>
        public static bool MethodShowTreble(Method* method, DatabaseSettings* settings)
        {
            return settings->Data.Get("ShowTreble", "True") == "True" && new PlaceNotationData(method->Data.placeNotation, method->Data.order).LeadEnd().StartsWith("1");
        }

        public static void Delete(void* p, ulong size) => Module1.delete(p, size);

        public static void DestroyNativeIdList(NativeIdList* list) => list->Destroy();

        public static string TowerFullName(Tower* tower) => tower->Data.FullName();
    }
}
