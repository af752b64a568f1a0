using System;
using System.IO.Compression;
using System.Runtime.Serialization.Formatters.Binary;
using belmerel.io;
using belmerel.objects;

namespace belmerel.extensions.extenders
{
    class Achiver : IBelmerelExtender
    {


        #region IBelmerelExtender Members

        public String ExtensionName()
        {
            return "归档";
        }

        public string ExtensionDescription()
        {
            return "";
        }

        public ExtensionType ExtensionType()
        {
            return objects.ExtensionType.Extender;
        }

        public string ExtensionCertCode()
        {
            return "";
        }

        public bool CapableToRun()
        {
            return true;
        }

        public ExtenderLaunchEvent ExtenderLaunchEvent()
        {
            return objects.ExtenderLaunchEvent.OnTrashing;
        }

        public void DoWork(IBelmerel belmerel, ExtenderLaunchSituation e)
        {
            throw new NotSupportedException();
        }

        public bool hasSettingDialog()
        {
            return false;
        }

        public void ShowSettingDialog(IBelmerel belmerel)
        {
            throw new NotSupportedException();
        }

        #endregion

    }
}
