/*
 * Runs as a host extender at the publishing event and copies the host's document text into a new
 * Word document. CapableToRun reports Word as available when its COM application object can be
 * created. DoWork shows a modal busy indicator, then on a background task builds the document,
 * clears the indicator, minimizes the host and shows Word.
 */
using belmerel;
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Office.Interop.Word;

namespace belmerelMasterFormat
{
    public class ExportToWord : IBelmerelExtender
    {
        public string ExtensionName()
        {
            return "导出到 Word";
        }

        public string ExtensionDescription()
        {
            return "将打开 Word 继续编辑";
        }

        public ExtensionType ExtensionType()
        {
            return belmerel.ExtensionType.Extender;
        }

        public string ExtensionCertCode()
        {
            throw new NotSupportedException();
        }

        public bool CapableToRun()
        {
            try
            {
                new Microsoft.Office.Interop.Word.Application();

                return true;
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                return false;
            }
        }

        public ExtenderLaunchEvent ExtenderLaunchEvent()
        {
            return belmerel.ExtenderLaunchEvent.OnPublishing;
        }

        public void DoWork(IBelmerel belmerel, ExtenderLaunchSituation e)
        {
            belmerel.PrivateCommand("ModalBusyIndicator");

            Task.Factory.StartNew(delegate ()
            {
                Microsoft.Office.Interop.Word.Application wordApp = new Microsoft.Office.Interop.Word.Application();

                // Word's COM Add methods take optional parameters by ref, so passing Missing.Value
                // lets Word apply its defaults.
                object missing = System.Reflection.Missing.Value;
                Document document = wordApp.Documents.Add(ref missing, ref missing, ref missing, ref missing);
                Microsoft.Office.Interop.Word.Paragraph para = document.Paragraphs.Add(ref missing);

                // The pause runs on the background thread, and the busy indicator stays up for its
                // full 1500 ms.
                Thread.Sleep(1500);

                para.Range.Text = belmerel.GetDocument(this);
                para.Range.InsertParagraphAfter();

                belmerel.PrivateCommand("UnmodalBusyIndicator");

                // Word is made visible only after the text is in place and the host is minimized,
                // so the user lands in the finished document.
                belmerel.Minimize();

                wordApp.Visible = true;
                wordApp.Activate();
            });
        }

        public bool hasSettingDialog()
        {
            return false;
        }

        public void ShowSettingDialog(IBelmerel belmerel)
        {
            throw new NotSupportedException();
        }
    }
}
