using System;
using System.IO;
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
            return belmerel.ExtensionType.Extender;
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
            return belmerel.ExtenderLaunchEvent.OnTrashing;
        }

        public void DoWork(IBelmerel belmerel, ExtenderLaunchSituation e)
        {
            var work = new Masterpiece();
            work.SetMasterpiece(belmerel.GetDocument(this));
            var folder = AppDomain.CurrentDomain.BaseDirectory + "archive";
            Directory.CreateDirectory(folder);
            var file = Path.Combine(folder, DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + ".mp.gz");
            using (var stream = new GZipStream(new FileStream(file, FileMode.CreateNew), CompressionMode.Compress))
            {
                new BinaryFormatter().Serialize(stream, work);
            }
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
