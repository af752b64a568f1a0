using System;

namespace belmerel.license
{
    /// <summary>
    /// License kit that the extension system sees as a periodic logger. Apart from the name
    /// "RtlMan", its answers match VolumeLicenseKit's.
    /// </summary>
    class RetailLicenseKit : ILicenseKit
    {
        #region IBelmerelPeriodicLogger Members

        public belmerel.LoggerLaunchEvent LoggerLaunchEvent()
        {
            // Periodic means the manager calls it on Ticks() once Interval() has elapsed, not on
            // start or exit events.
            return belmerel.LoggerLaunchEvent.Periodic;
        }

        public void Log(IBelmerel belmerel, belmerel.LoggerLaunchEvent currentEvent)
        {
            throw new System.NotSupportedException();
        }

        public string ExtensionName()
        {
            return "RtlMan";
        }

        public string ExtensionDescription()
        {
            return "Do Not Steal Software";
        }

        public belmerel.ExtensionType ExtensionType()
        {
            return belmerel.ExtensionType.Logger;
        }

        public string ExtensionCertCode()
        {
            return "sb";
        }

        public bool CapableToRun()
        {
            throw new System.NotSupportedException();
        }

        public TimeSpan Interval()
        {
            // TimeSpan(hours, minutes, seconds): two minutes between periodic calls.
            return new System.TimeSpan(0, 2, 0);
        }

        #endregion

        #region ILicenseKit Members

        public void RegisterLicense(string email, string key)
        {
        }

        public void VerifyLicense()
        {
        }

        public void Dispose()
        {
        }

        #endregion
    }
}
