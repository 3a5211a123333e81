using System;

namespace DucoUI
{
    /// <summary>The data of a change to a ringer row; PealFeeList passes none.</summary>
    public class RingerEventArgs : EventArgs
    {
    }
}
