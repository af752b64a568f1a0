namespace belmerel
{
   using System;

   /// <summary>
   /// gives you an interface to an named object. your extension must implement this inerface to be able to run in belmerel log's loop.
   /// </summary>
   public interface IBelmerelLogger : IBelmerelExtensionBase, IDisposable
   {
      /// <summary>
      /// Called when the logger wants to log.
      /// </summary>
      /// <param name="belmerel">belmerel is the global object. All application objects are connected by this object.</param>
      /// <param name="currentEvent">the event that has called this log function.</param>
      void Log(IBelmerel belmerel, LoggerLaunchEvent currentEvent);

      /// <summary>
      /// returns the type of the event this logger is waiting for
      /// </summary>
      LoggerLaunchEvent LoggerLaunchEvent();
   }
}
