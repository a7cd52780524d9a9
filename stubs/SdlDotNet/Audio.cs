// Stand-in for the SdlDotNet media library's sound (SdlDotNet.Audio). There is no sound device:
// a sound reads its file, and playing it makes no sound.
using System.IO;

namespace SdlDotNet.Audio
{
    public class Sound
    {
        public Sound(string fileName)
        {
            File.ReadAllBytes(fileName);
        }

        public void Play()
        {
        }
    }

    public static class Mixer
    {
        public static int ChannelsAllocated { get; set; }
    }
}
