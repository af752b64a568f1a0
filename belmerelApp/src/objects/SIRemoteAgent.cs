using System;

namespace belmerel.objects
{
    /// <summary>
    /// Remote callers get a proxy, so Fire runs here and reaches the local handler.
    /// </summary>
    public class SIRemoteAgent : MarshalByRefObject
    {
        public void Fire()
        {
            SILocalAgent.Fire();
        }
    }
}
