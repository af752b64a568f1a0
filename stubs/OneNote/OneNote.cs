// Stand-in for OneNote's COM interop assembly (Microsoft.Office.Interop.OneNote): OneNote can't
// run here. Creating the Application stands for starting OneNote, and says so on standard output.
using System;

namespace Microsoft.Office.Interop.OneNote
{
    public class Application
    {
        public Application()
        {
            Console.WriteLine("OneNote started");
        }
    }
}
