using System;
using Microsoft.Win32;
using belmerel.app;

namespace belmerel.extensions.extenders
{
    class PlaintextExporter :IBelmerelExtender
    {
        #region IBelmerelExtender Members

        public string ExtensionName()
        {
            return "导出为纯文本";
        }

        public string ExtensionDescription()
        {
            return "将作品以纯文本格式导出";
        }

        public belmerel.ExtensionType ExtensionType()
        {
            return belmerel.ExtensionType.Extender;
        }

        public string ExtensionCertCode()
        {
            throw new System.NotSupportedException();
        }

        public bool CapableToRun()
        {
            return true;
        }

        public belmerel.ExtenderLaunchEvent ExtenderLaunchEvent()
        {
            return belmerel.ExtenderLaunchEvent.OnPublishing;
        }

        public void DoWork(IBelmerel belmerel, belmerel.ExtenderLaunchSituation e)
        {
            var s = belmerel.GetDocument(this);
            var headerEnds = " \r,。，";
            var headerLength = s.IndexOfAny(headerEnds.ToCharArray());
            headerLength = headerLength == -1 ? (10 > s.Length ? s.Length : 10) : headerLength;
            var header = s.Substring(0, headerLength);
            var sf = new SaveFileDialog
                         {
                             AddExtension = true, 
                             CheckFileExists = false, 
                             CheckPathExists = true, 
                             CreatePrompt = false, 
                             DereferenceLinks = true, 
                             Filter = "文本文件 (*.txt) | *.txt", 
                             FileName = header+".txt"
                         };
            if (sf.ShowDialog()==true)
            {
                using (var sw = new System.IO.StreamWriter(sf.FileName,false,System.Text.Encoding.UTF8))
                {
                    sw.Write(s);
                    sw.Flush();
                    sw.Close();
                }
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
