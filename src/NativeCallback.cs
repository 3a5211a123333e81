namespace DucoUI
{
    /// <summary>Another spelling of making a progress wrapper around a window; ProgressCallbackWrapper.__Delete frees it.</summary>
    public static unsafe class NativeCallback
    {
        public static ProgressCallbackWrapper* CreateCallback(ProgressCallbackUI ui)
        {
            ProgressCallbackWrapper* wrapper = ProgressCallbackWrapper.__CreateInstance(ProgressCallbackWrapper.__New());
            wrapper->__Construct(ui);
            return wrapper;
        }
    }
}
