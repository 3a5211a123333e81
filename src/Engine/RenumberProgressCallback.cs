using System;
using DucoUI;

namespace Duco
{
    /// <summary>
    /// The engine's sink for the progress of a rebuild (renumbering the database). Its first field
    /// is the handle of the object it calls, so a DucoUI RenumberProgressWrapper can be passed as one.
    /// </summary>
    public unsafe struct RenumberProgressCallback
    {
        /// <summary>The stages of a rebuild, in the order they run.</summary>
        public enum TRenumberStage
        {
            NotStarted,
            PealSort,
            RenumberPeals,
            ReIndexTowers,
            RenumberTowers,
            RebuildTowers,
            RebuildRings,
            ReindexMethods,
            RenumberMethods,
            RebuildMethods,
            ReindexMethodSeries,
            RenumberMethodSeries,
            RebuildMethodSeries,
            RebuildMethodSeriesLinks,
            ReindexRingers,
            RenumberRingers,
            RebuildRingers,
            ReindexComposition,
            RenumberCompositions,
            RebuildComposition,
            ReindexAssociations,
            RenumberAssociations,
            RebuildAssociations,
            ReindexPicture,
            RenumberPictures,
            RebuildPictureLinks,
        }

        private IntPtr handle;

        private RenumberProgressCallbackUI Target => NativeHandle.Get<RenumberProgressCallbackUI>(handle);

        public void RenumberInitialised(TRenumberStage stage) => Target.RenumberInitialised(stage);

        public void RenumberStep(ulong progress, ulong total) => Target.RenumberStep(progress, total);

        public void RenumberComplete() => Target.RenumberComplete();
    }
}
