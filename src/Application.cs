using Microsoft.MediaCenter;
using Microsoft.MediaCenter.Hosting;

namespace MovieCollector_MCE
{
    /// <summary>
    /// The running add-in: the page session and the host that MyAddIn.Launch hands it. The latest
    /// one made is Current.
    /// </summary>
    public class Application
    {
        private static Application singleApplicationInstance;

        public HistoryOrientedPageSession session;
        public AddInHost host;

        public Application(HistoryOrientedPageSession session, AddInHost host)
        {
            this.session = session;
            this.host = host;
            singleApplicationInstance = this;
        }

        public static Application Current
        {
            get { return singleApplicationInstance; }
        }

        /// <summary>
        /// Shows a Media Center dialog with an OK button.
        /// </summary>
        public void DialogTest(string text, string caption)
        {
            host.MediaCenterEnvironment.Dialog(text, caption, DialogButtons.Ok, 0, true);
        }
    }
}
