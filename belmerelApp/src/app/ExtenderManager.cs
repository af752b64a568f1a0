using System.Collections.Generic;
using belmerel.objects;

namespace belmerel.app
{
    class ExtenderManager
    {
        readonly IBelmerel _belmerel;
        private readonly LinkedList<IBelmerelExtender> _onPublishingExtender = new LinkedList<IBelmerelExtender>();
        private readonly LinkedList<IBelmerelExtender> _onTrashingExtender = new LinkedList<IBelmerelExtender>();

        internal ExtenderManager(IBelmerel belmerel)
        {
            _belmerel = belmerel;
        }

        internal void DoWork(ExtenderLaunchSituation situation)
        {
            switch (situation)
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

        internal void AddExtender(IBelmerelExtender extender)
        {
            if (!extender.CapableToRun()) return;
            if (extender.ExtenderLaunchEvent() == belmerel.ExtenderLaunchEvent.OnPublishing)
            {
                _onPublishingExtender.AddLast(extender);
            }
            else
            {
                _onTrashingExtender.AddLast(extender);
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
