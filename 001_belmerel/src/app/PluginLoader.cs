namespace belmerel.app
{
    class PluginLoader
    {
    }
}
