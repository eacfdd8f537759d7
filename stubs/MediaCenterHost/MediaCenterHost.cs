// Stand-in for Windows Media Center, which can't run here: it does Media Center's part in starting
// the add-in and no more. It hands the add-in an AddInHost with its environment, calls Initialize and
// Launch, and the add-in's page session prints the page it opened.
using System.Collections.Generic;
using Microsoft.MediaCenter;
using Microsoft.MediaCenter.Hosting;
using MovieCollector_MCE;

public static class MediaCenterHost
{
    public static void Main()
    {
        AddInHost host = new AddInHost(new MediaCenterEnvironment());
        MyAddIn addIn = new MyAddIn();
        addIn.Initialize(new Dictionary<string, object>(), new Dictionary<string, object>());
        addIn.Launch(host);
    }
}
