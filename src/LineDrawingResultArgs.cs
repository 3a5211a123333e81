using Duco;
using System.Drawing;

namespace DucoUI
{
    /// <summary>
    /// Plain holder for a line image and a completion flag.
    /// </summary>
    internal class LineDrawingResultArgs
    {
        /// <summary>
        /// An image of the line
        /// </summary>
        public Image image;
        /// <summary>
        /// Whether the method calculation completed
        /// </summary>
        public bool completed;
    }
}
