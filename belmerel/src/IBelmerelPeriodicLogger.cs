/*
 * Declares a logger contract that also reports a time interval.
 */
namespace belmerel
{
   using System;

   public interface IBelmerelPeriodicLogger : IBelmerelLogger, IBelmerelExtensionBase, IDisposable
   {
      System.TimeSpan Interval();
   }
}
