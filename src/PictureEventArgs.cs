using System;
using Duco;

namespace DucoUI
{
    /// <summary>The picture chosen in a picture list; no id when none was.</summary>
    public class PictureEventArgs : EventArgs
    {
        public ObjectId pictureId = new ObjectId();
    }
}
