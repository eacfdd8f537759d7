// Stand-in for the Windows Media Center SDK (Microsoft.MediaCenter.Hosting), which only Windows Media
// Center provides: the host hands the add-in an AddInHost, and a page session shows a page by writing
// its URI to the console.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;

namespace Microsoft.MediaCenter.Hosting
{
    /// <summary>What the host hands the add-in; the latest one made is Current.</summary>
    public class AddInHost
    {
        public AddInHost(MediaCenterEnvironment environment)
        {
            MediaCenterEnvironment = environment;
            Current = this;
        }

        public static AddInHost Current { get; private set; }

        public MediaCenterEnvironment MediaCenterEnvironment { get; private set; }
    }

    public interface IAddInModule
    {
        void Initialize(Dictionary<string, object> appInfo, Dictionary<string, object> entryPointInfo);

        void Uninitialize();
    }

    public interface IAddInEntryPoint
    {
        void Launch(AddInHost host);
    }

    /// <summary>Keeps the pages it loaded, newest on top, and shows the top one.</summary>
    public class HistoryOrientedPageSession
    {
        private readonly Stack<string> history = new Stack<string>();

        protected void LoadPage(string source, IDictionary<string, object> sourceData, IDictionary<string, object> uiProperties)
        {
            Resolve(source);
            history.Push(source);
            Console.WriteLine("Page: " + source);
        }

        public void BackPage()
        {
            if (history.Count > 0)
            {
                history.Pop();
            }
            Console.WriteLine("Page: " + (history.Count > 0 ? history.Peek() : "(left the add-in)"));
        }

        /// <summary>
        /// resx://Assembly/BaseName/Entry names an entry of that assembly's resources; a missing one
        /// fails here, as the host fails to load such a page.
        /// </summary>
        private static void Resolve(string source)
        {
            if (!source.StartsWith("resx://"))
            {
                return;
            }
            string[] parts = source.Substring("resx://".Length).Split('/');
            Assembly assembly = Assembly.Load(parts[0]);
            if (new ResourceManager(parts[1], assembly).GetObject(parts[2]) == null)
            {
                throw new MissingManifestResourceException("No resource entry for " + source);
            }
        }
    }
}
