/*
 * Entry point for the Media Center host. On initialization it resets the saved Index setting to
 * zero and persists it. On launch it creates a page session, attaches it to a new Application for
 * the host, then opens the menu page from the assembly resources.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Collections;
using Microsoft.Win32;
using Microsoft.MediaCenter;
using Microsoft.MediaCenter.UI;
using Microsoft.MediaCenter.Hosting;
using System.Xml.Serialization;
using System.IO.IsolatedStorage;

namespace MovieCollector_MCE
{
    public class MyAddIn : IAddInModule, IAddInEntryPoint
    {
        private class QAddInPageSession : HistoryOrientedPageSession
        {
            /// <summary>
            /// Exposes the protected LoadPage so the launch code can open the first page through
            /// this session.
            /// </summary>
            public void GoToPageWithoutHistory(string source, IDictionary<string, object> sourceData, IDictionary<string, object> uiProperties)
            {
                LoadPage(source, sourceData, uiProperties);
            }
        }

        private static QAddInPageSession s_session;

        public void Initialize(Dictionary<string, object> appInfo, Dictionary<string, object> entryPointInfo)
        {
            Properties.Settings.Default.Index = "0";
            Properties.Settings.Default.Save();
        }

        public void Uninitialize() { }

        public void Launch(AddInHost host)
        {
            s_session = new QAddInPageSession();

            new Application(s_session, host);

            s_session.GoToPageWithoutHistory("resx://MovieCollector_MCE/MovieCollector_MCE.Resources/Menu", null, null);
        }
    }
}
