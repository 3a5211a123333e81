using System;
using DucoUI;

namespace Duco
{
    /// <summary>
    /// The engine's sink for the progress of a long operation such as a search. Its first field is
    /// the handle of the object it calls, so a DucoUI ProgressCallbackWrapper can be passed as one.
    /// </summary>
    public unsafe struct ProgressCallback
    {
        private IntPtr handle;

        private ProgressCallbackUI Target => NativeHandle.Get<ProgressCallbackUI>(handle);

        public void Initialised() => Target.Initialised();

        public void Step(int progressPercent) => Target.Step(progressPercent);

        public void Complete() => Target.Complete();
    }
}
