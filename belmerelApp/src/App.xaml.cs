/*
 * Lets only one copy run: a named mutex marks the first process, which hosts an IPC remoting
 * agent, while a later copy calls that agent and exits.
 */
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Security.Permissions;
using System.Threading;
using System.Windows;
using belmerel.objects;

namespace belmerel
{
    /// <summary>
    /// Interaction logic for App
    /// </summary>
    public partial class App : Application
    {
        Mutex _singleInstanceLock;
        [SecurityPermission(SecurityAction.Demand)]
        protected override void OnStartup(StartupEventArgs e)
        {
            bool createdMutex;
            // createdMutex is false when the named mutex already exists, meaning an earlier copy
            // holds it.
            _singleInstanceLock = new Mutex(true, "belmerelAppSingle", out createdMutex);
            if (!createdMutex)
            {
                IpcClientChannel channel = new IpcClientChannel();
                ChannelServices.RegisterChannel(channel, true);
                // After this registration, new SIRemoteAgent yields a proxy to the first copy's
                // agent, not a local object.
                RemotingConfiguration.RegisterWellKnownClientType(typeof(SIRemoteAgent), "ipc://belmerelSingleInstanceChannel/BelmerelSIAgent");
                SIRemoteAgent agent = new SIRemoteAgent();
                agent.Fire();
                Environment.Exit(0);
            }
            // The first copy serves the agent that a later copy calls.
            ChannelServices.RegisterChannel(new IpcServerChannel("belmerelSingleInstanceChannel"), true);
            // SingleCall builds a fresh agent for each call.
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(SIRemoteAgent), "BelmerelSIAgent", WellKnownObjectMode.SingleCall);
            base.OnStartup(e);
        }

        protected override void OnExit(ExitEventArgs e)
        {
            // Frees the mutex owned since startup so a later launch can be first.
            _singleInstanceLock.ReleaseMutex();
            base.OnExit(e);
        }
    }
}
