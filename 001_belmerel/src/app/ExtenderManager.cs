using System.Collections.Generic;
using belmerel.objects;

namespace belmerel.app
{
    class ExtenderManager
    {
        readonly IBelmerel _belmerel;
        private readonly LinkedList<IBelmerelExtender> _onPublishingExtender = new LinkedList<IBelmerelExtender>();
        private readonly LinkedList<IBelmerelExtender> _onTrashingExtender = new LinkedList<IBelmerelExtender>();

        internal ExtenderManager(IBelmerel e)
        {
            _belmerel = e;
        }

        internal void DoWork(ExtenderLaunchSituation e)
        {
            switch (e)
            {
                case ExtenderLaunchSituation.DoTerminate:
                    foreach (var extender in _onPublishingExtender)
                    {
                        extender.DoWork(_belmerel,ExtenderLaunchSituation.DoTerminate);
                    }
                    break;
                case ExtenderLaunchSituation.DoPublish:
                    foreach (var extender in _onPublishingExtender)
                    {
                        extender.DoWork(_belmerel, ExtenderLaunchSituation.DoPublish);
                    }
                    break;
                case ExtenderLaunchSituation.DoRepair:
                    foreach (var extender in _onTrashingExtender)
                    {
                        extender.DoWork(_belmerel, ExtenderLaunchSituation.DoRepair);
                    }
                    break;
                case ExtenderLaunchSituation.DoStop:
                    foreach (var extender in _onTrashingExtender)
                    {
                        extender.DoWork(_belmerel, ExtenderLaunchSituation.DoStop);
                    }
                    break;
            }
        }

        internal void AddExtender(IBelmerelExtender e)
        {
            if (!e.CapableToRun()) return;
            if (e.ExtenderLaunchEvent() == objects.ExtenderLaunchEvent.OnPublishing)
            {
                _onPublishingExtender.AddLast(e);
            }
            else
            {
                _onTrashingExtender.AddLast(e);
            }
        }

        internal IEnumerable<IBelmerelExtender> getPublishingExtenders()
        {
            return _onPublishingExtender;
        }

        internal IEnumerable<IBelmerelExtender> getTrashingExtenders()
        {
            return _onTrashingExtender;
        }
    }
}
