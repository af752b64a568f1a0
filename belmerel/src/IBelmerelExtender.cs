namespace belmerel
{
   /// <summary>
   /// An extender acts on the document around trash and publish, unlike a logger, which only
   /// records.
   /// </summary>
   public interface IBelmerelExtender : IBelmerelExtensionBase
   {
      /// <summary>
      /// tells belmerel about the event that the extension of this interface wants to launch
      /// </summary>
      /// <returns>OnTrashing, OnPublishing, Both</returns>
      ExtenderLaunchEvent ExtenderLaunchEvent();

      /// <summary>
      /// extension process the work
      /// </summary>
      /// <param name="e">what event has launched the execution of this extension</param>
      void DoWork(IBelmerel belmerel, ExtenderLaunchSituation e);

      /// <summary>
      /// indicates wether the extension has setting window or not
      /// </summary>
      /// <returns>returns true if user is able to set settings for this extender. for example if you are using a private web service you can have a window to allow user entering user name and password.</returns>
      bool hasSettingDialog();

      /// <summary>
      /// If the extension has setting dialog, this method will be executed after a hasSetting fires to show the dialog form.
      /// </summary>
      void ShowSettingDialog(IBelmerel belmerel);
   }
}
