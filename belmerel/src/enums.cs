namespace belmerel
{
   /// <summary>
   /// This enums defines the type of event a logger should fire.
   /// </summary>
   public enum LoggerLaunchEvent : int
   {
      /// <summary>
      /// Values are fixed as explicit ints, so renumbering or reordering changes what an existing
      /// logger means when compared by value.
      /// </summary>
      OnStartup = 0, //fire on startup. Data at startup will be empty
      OnExit = 1, //fire before exit of belmerel. Last changeto document will be available in belmerelObject.TextEditer.Document
      Periodic = 2, //Periodic events
      OnStartWriting = 3, //this event will be fired when the user starts typing in document area
      /// <summary>
      /// The delay after the last change is set by the host; a logger here gets no argument telling
      /// it how long that was.
      /// </summary>
      OnStopWriting = 4, //fires on yourTimeSpan.TotalSeconds seconds after the last change to document has chanegd
      /// <summary>
      /// Combined values stand for two events, so a logger returning one of these is called with
      /// either single event as currentEvent.
      /// </summary>
      OnStartupAndExit = 5, //fires on startup and before exit of belmerel
      OnStartAndStopWriting = 6 //fires on Onstart and OnStop writing
   }

   /// <summary>
   /// Defines the type of the extension .
   /// </summary>
   public enum ExtensionType : int
   {
      Logger = 0, // the extension is a logger
      Extender = 1 // the extension is an extender
   }

   /// <summary>
   /// ExtenderLaunchEvent defines what event an extender want to hookup for.
   /// </summary>
   public enum ExtenderLaunchEvent : int
   {
      /// <summary>
      /// Both covers the two members above; the host decides which ExtenderLaunchSituation each
      /// call reports.
      /// </summary>
      OnTrashing = 0, // extender must run on trash
      OnPublishing = 1, // extender must run and change docuemnt before publishing
      Both = 2 // extender must run on trash and before publishing too
   };

   //helps the extender to revognize the point of execution.
   public enum ExtenderLaunchSituation : int
   {
      /// <summary>
      /// Trash and export each have two situations, so an extender registered for one event can
      /// still be called at different points.
      /// </summary>
      OnTrashUnfinished = 0,
      BeforeExport = 1,
      OnTrashExported = 2,
      OnExport = 3
   }
}
