/*
 * Plays the system exclamation sound for errors and the beep when something finishes.
 */
using System.Media;

namespace DucoUI
{
    class SoundUtils
    {
        public static void PlayErrorSound()
        {
            SystemSounds.Exclamation.Play();
        }
       
        public static void PlayFinishedSound()
        {
            SystemSounds.Beep.Play();
        }
    }
}
