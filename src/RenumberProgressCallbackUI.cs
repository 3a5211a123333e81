using Duco;

namespace DucoUI
{
    /// <summary>
    /// Told of the progress of a rebuild: each stage as it starts, the steps within it, then the end.
    /// </summary>
    public interface RenumberProgressCallbackUI
    {
        void RenumberInitialised(RenumberProgressCallback.TRenumberStage newStage);
        void RenumberStep(ulong progress, ulong total);
        void RenumberComplete();
    }
}
