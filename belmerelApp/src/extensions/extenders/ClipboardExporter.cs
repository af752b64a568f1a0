/*
 * Exports the current work to the clipboard as plain text at publish time. It reports itself as an
 * extender that can always run and has no settings dialog. DoWork takes the document text from the
 * host, puts it on the clipboard, then shows an information message box.
 */
using System.Windows;

namespace belmerel.extensions.extenders
{
    class ClipboardExporter: IBelmerelExtender
    {
        public string ExtensionName()
        {
            return "导出到剪贴板";
        }

        public string ExtensionDescription()
        {
            return "将作品以纯文本格式导出到剪贴板";
        }

        public ExtensionType ExtensionType()
        {
            return belmerel.ExtensionType.Extender;
        }

        public string ExtensionCertCode()
        {
            return "SB";
        }

        public bool CapableToRun()
        {
            return true;
        }

        public ExtenderLaunchEvent ExtenderLaunchEvent()
        {
            return belmerel.ExtenderLaunchEvent.OnPublishing;
        }

        public void DoWork(IBelmerel belmerel, ExtenderLaunchSituation e)
        {
            // WPF's Clipboard.SetText throws on a null string, so GetDocument must return text
            // here.
            Clipboard.SetText(belmerel.GetDocument(this));
            MessageBox.Show("已保存到剪贴板", "语思", MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK);    
        }

        public bool hasSettingDialog()
        {
            return false;
        }

        public void ShowSettingDialog(belmerel.IBelmerel belmerel)
        {
        }
    }
}
