// Stand-in for the CoreAudioApi wrapper of Windows' Core Audio: there is no audio device here.
// One default output device per process, whose level starts at 1.0 and is kept in memory, so
// that every enumerator sees the same level.
namespace CoreAudioApi
{
    public enum EDataFlow
    {
        eRender
    }

    public enum ERole
    {
        eMultimedia
    }

    public class MMDeviceEnumerator
    {
        static readonly MMDevice DefaultDevice = new MMDevice();

        public MMDevice GetDefaultAudioEndpoint(EDataFlow dataFlow, ERole role)
        {
            return DefaultDevice;
        }
    }

    public class MMDevice
    {
        public string FriendlyName { get; } = "Speakers";

        public AudioEndpointVolume AudioEndpointVolume { get; } = new AudioEndpointVolume();
    }

    public class AudioEndpointVolume
    {
        public float MasterVolumeLevelScalar { get; set; } = 1.0f;
    }
}
