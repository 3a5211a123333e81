namespace DucoUI
{
    /// <summary>Allocates the engine records that a screen fills in place and frees itself.</summary>
    public static unsafe class pointerHelper
    {
        public static Duco.Method* allocateMethod() => new Duco.Method();
    }
}
