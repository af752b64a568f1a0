/*
 * Fades the default playback device's master volume down while the host is writing and back up
 * afterward. CapableToRun must run first: on Windows major version 6 or later it takes the default
 * multimedia render endpoint and records its current volume as the restore level. Log starts a
 * background fade-down on start-writing events and a fade-up on any other event. Each fade first
 * waits for the opposite one to finish, then steps the volume by 0.01 every intervalDelay ms.
 */
using belmerel;

using System;

using CoreAudioApi;

using System.Threading.Tasks;

using System.Threading;



namespace belmerelSoundman

{

    public class belmerelSoundman : IBelmerelLogger, IDisposable
    {
        /// <summary>
        /// The fade-down stops below defaultMasterVolume times this factor, so a recorded level of
        /// 0.8 gives a floor of 0.32.
        /// </summary>
        const float minimizeFactor = 0.4f;
        /// <summary>
        /// Milliseconds to pause before a fade-down begins; intervalDelay is the pause before each
        /// 0.01 step.
        /// </summary>
        const int sleepDelay = 300;
        const int intervalDelay = 50;

        /// <summary>
        /// Set only by CapableToRun, and Log reads it without a check, so CapableToRun must have
        /// returned true first.
        /// </summary>
        MMDevice device;

        public void Dispose()
        {
            // Only a running fade-up is awaited here; a fade-down still in progress is not.
            if (steppingUpTask != null && !steppingUpTask.IsCompleted)
                Task.WaitAny(steppingUpTask);
        }

        public string ExtensionName()
        {
            return "Soundman";
        }

        public string ExtensionDescription()
        {
            return "声音管理器，除打扰专用";
        }

        public ExtensionType ExtensionType()
        {
            return belmerel.ExtensionType.Logger;
        }

        public string ExtensionCertCode()
        {
            throw new NotImplementedException();
        }

        public bool CapableToRun()
        {
            if (Environment.OSVersion.Version.Major >= 6)
            {
                var deviceEnumerator = new MMDeviceEnumerator();
                device = deviceEnumerator.GetDefaultAudioEndpoint(EDataFlow.eRender, ERole.eMultimedia);
                // The level read here is both the fade-up target and the base of the fade-down
                // floor, and it is read only once.
                defaultMasterVolume = device.AudioEndpointVolume.MasterVolumeLevelScalar;
                return true;
            }

            return false;
        }

        public LoggerLaunchEvent LoggerLaunchEvent()
        {
            // The host calls Log at both start and stop of writing, and Log separates the two by
            // comparing against OnStartWriting.
            return belmerel.LoggerLaunchEvent.OnStartAndStopWriting;
        }

        float defaultMasterVolume = 1;

        Task steppingDownTask;

        public void Log(IBelmerel belmerel, LoggerLaunchEvent currentEvent)
        {
            // Skips all fading when the device's friendly name equals this literal.
            if (device.FriendlyName.Equals("耳机"))
                return;

            if (currentEvent == global::belmerel.LoggerLaunchEvent.OnStartWriting)
            {
                // Waits for the fade-up started before this one to finish so that the two loops
                // never write the volume at the same time.
                var steppingUp = steppingUpTask;
                steppingDownTask = Task.Factory.StartNew(() =>
                {
                    if (steppingUp != null && !steppingUp.IsCompleted)
                        steppingUp.Wait();

                    Thread.Sleep(sleepDelay);
                    // Starts from the live level, not the recorded one: from 0.8 it writes 0.8,
                    // 0.79 and so on down to about 0.32, roughly 49 steps or 2.5 s.
                    for (float nowMasterVolume = device.AudioEndpointVolume.MasterVolumeLevelScalar;
                        nowMasterVolume >= defaultMasterVolume * minimizeFactor;
                        nowMasterVolume -= 0.01f)
                    {
                        Thread.Sleep(intervalDelay);
                        device.AudioEndpointVolume.MasterVolumeLevelScalar = nowMasterVolume;
                    }
                });

            }
            else
            {
                // Every event other than OnStartWriting lands here and restores the volume.
                var steppingDown = steppingDownTask;
                steppingUpTask = Task.Factory.StartNew(() =>
                {
                    if (steppingDown != null && !steppingDown.IsCompleted)
                        steppingDown.Wait();

                    Thread.Sleep(600);
                    for (float nowMasterVolume = device.AudioEndpointVolume.MasterVolumeLevelScalar;
                        nowMasterVolume <= defaultMasterVolume;
                        nowMasterVolume += 0.01f)
                    {
                        Thread.Sleep(intervalDelay);
                        device.AudioEndpointVolume.MasterVolumeLevelScalar = nowMasterVolume;
                    }
                });
            }
        }

        /// <summary>
        /// Read by Dispose and by the next fade-down, which waits on it.
        /// </summary>
        Task steppingUpTask;
    }

}
