namespace belmerel.objects
{
    static class SILocalAgent
    {
        internal delegate void SIRemoteAgentCalled();
        internal static SIRemoteAgentCalled SIRemoteAgentCalledHandler;

        internal static void Fire()
        {
            // Throws if no handler has been assigned, so subscribe before any remote call.
            SIRemoteAgentCalledHandler.Invoke();
        }
    }
}
