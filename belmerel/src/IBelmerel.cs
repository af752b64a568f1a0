namespace belmerel
{
   using System;
   using System.Linq;

   /// <summary>
   /// The host surface handed to every logger and extender call; calls that take a caller let the
   /// host tell extensions apart, so pass the extension itself rather than another one.
   /// </summary>
   public interface IBelmerel
   {
      /// <summary>
      /// executes commands on the IDE. values: MinimizePanels, Colors, File
      /// </summary>
      /// <param name="Command">commands to execute</param>
      void PrivateCommand(string Command);
      /// <summary>
      /// Writes a property in the extension. every extension has a number of properties that could be changed from the IDE or outside
      /// </summary>
      /// <param name="caller">the Extension object that you want to write its property</param>
      /// <param name="propertyName">the name of the property to be changed</param>
      /// <param name="value">value to be assigned to the properties</param>
      void WriteProperty(IBelmerelExtensionBase caller, string propertyName, object value);
      /// <summary>
      /// Reads a property of current extension.
      /// </summary>
      /// <param name="caller">the extension to be read</param>
      /// <param name="propertyName">name of the property to be read</param>
      object ReadProperty(IBelmerelExtensionBase caller, string propertyName);
      /// <summary>
      /// Command belmerel to minimize.
      /// </summary>
      void Minimize();
      /// <summary>
      /// return the number of worlds in document
      /// </summary>
      int DocumentWordCounter();
      /// <summary>
      /// Return the total time passed between user opened the app and closed
      /// </summary>
      TimeSpan DocumentTotalWritingTime();
      /// <summary>
      /// the document singel writing time is the time between user opened the app and minimized, closed or the last 20 seconds of no change on document and start of no change.
      /// </summary>
      /// <returns>returns the document singel writing time</returns>
      TimeSpan DocumentSingleWritingTime();
      /// <summary>
      /// Returns the document.
      /// </summary>
      /// <param name="caller">the extension object that send this request</param>
      string GetDocument(IBelmerelExtensionBase caller);
   }
}
