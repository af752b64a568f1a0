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
                case ExtenderLaunchSituation.BeforeExport:
                    foreach (var extender in _onPublishingExtender)
                    {
                        extender.DoWork(_belmerel,ExtenderLaunchSituation.BeforeExport);
                    }
                    break;
                case ExtenderLaunchSituation.OnExport:
                    foreach (var extender in _onPublishingExtender)
                    {
                        extender.DoWork(_belmerel, ExtenderLaunchSituation.OnExport);
                    }
                    break;
                case ExtenderLaunchSituation.OnTrashUnfinished:
                    foreach (var extender in _onTrashingExtender)
                    {
                        extender.DoWork(_belmerel, ExtenderLaunchSituation.OnTrashUnfinished);
                    }
                    break;
                case ExtenderLaunchSituation.OnTrashExported:
                    foreach (var extender in _onTrashingExtender)
                    {
                        extender.DoWork(_belmerel, ExtenderLaunchSituation.OnTrashExported);
                    }
                    break;
            }
        }

        internal void AddExtender(IBelmerelExtender e)
        {
            if (!e.CapableToRun()) return;
            if (e.ExtenderLaunchEvent() == belmerel.ExtenderLaunchEvent.OnPublishing)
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
