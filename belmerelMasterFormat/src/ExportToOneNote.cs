/*
 * Runs as a host extender at the publishing event. CapableToRun reports OneNote as available when
 * its COM application object can be created. DoWork shows a modal busy indicator, then creates
 * that object on a background task and clears the indicator there.
 */
using belmerel;
using System;
using System.Threading.Tasks;

namespace belmerelMasterFormat
{
    public class ExportToOneNote : IBelmerelExtender
    {
        public string ExtensionName()
        {
            return "导出到 OneNote";
        }

        public string ExtensionDescription()
        {
            return "将打开 OneNote 继续编辑";
        }

        public ExtensionType ExtensionType()
        {
            return belmerel.ExtensionType.Extender;
        }

        public string ExtensionCertCode()
        {
            throw new NotSupportedException();
        }

        public ExtenderLaunchEvent ExtenderLaunchEvent()
        {
            return belmerel.ExtenderLaunchEvent.OnPublishing;
        }

        /// <summary>
        /// The indicator is raised before the task starts and cleared inside it, so DoWork returns
        /// at once while the indicator spans the COM object's creation.
        /// </summary>
        public void DoWork(IBelmerel belmerel, ExtenderLaunchSituation e)
        {
            belmerel.PrivateCommand("ModalBusyIndicator");

            Task.Factory.StartNew(delegate ()
            {
                new Microsoft.Office.Interop.OneNote.Application();

                belmerel.PrivateCommand("UnmodalBusyIndicator");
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

        public bool CapableToRun()
        {
            // Only a COMException yields false; any other exception propagates to the caller.
            try
            {
                new Microsoft.Office.Interop.OneNote.Application();

                return true;
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                return false;
            }
        }
    }
}
