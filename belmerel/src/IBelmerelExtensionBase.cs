namespace belmerel
{
   /// <summary>
   /// An interface that every extension should implement. 
   /// </summary>
   public interface IBelmerelExtensionBase
   {
      /// <summary>
      /// Returns the name of the extension. This must be without white spaces and should not be a common name. like xxArchive. try someting with your name in it.
      /// </summary>
      /// <returns>a single word string</returns>
      string ExtensionName();

      /// <summary>
      /// Returns short description of the extension. This description will be shown under the extension name in the settings window.
      /// </summary>
      string ExtensionDescription();

      /// <summary>
      /// tells belmerel what type of extension this is. Extender or Logger. This will help belmerel to present it in proper area of its settings window
      /// </summary>
      /// <returns>the type of the extension</returns>
      ExtensionType ExtensionType();

      /// <summary>
      /// certifies client for using the extension.
      /// </summary>
      /// <returns>ExtensionCode</returns>
      string ExtensionCertCode();

      /// <summary>
      /// tells belmerel if this extension can run or not
      /// </summary>
      bool CapableToRun();
   }
}
