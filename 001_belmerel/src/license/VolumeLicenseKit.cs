using System;

namespace belmerel.license
{
    class VolumeLicenseKit : ILicenseKit
    {
        #region IBelmerelPeriodicLogger Members

        public objects.LoggerLaunchEvent LoggerLaunchEvent()
        {
            return objects.LoggerLaunchEvent.Periodic;
        }

        public void Log(IBelmerel belmerel, objects.LoggerLaunchEvent currentEvent)
        {
            throw new System.NotSupportedException();
        }

        public string ExtensionName()
        {
            return "VolMan";
        }

        public string ExtensionDescription()
        {
            return "Do Not Steal Software";
        }

        public objects.ExtensionType ExtensionType()
        {
            return objects.ExtensionType.Logger;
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
