/*
 * Prepares each test's world and captures what the add-in writes. Start wipes the add-in's
 * registry subtrees, resets the saved settings, writes fresh registry values, then runs Initialize
 * and Launch as the host program does and returns a new StartPage on the tests' collection. Launch
 * keeps the AddInHost it makes in Host, so tests can reach its environment, such as the parental
 * controls. Output redirects the console while an action runs, which is how tests see pages shown
 * and dialogs. Titles and Order are small helpers for the list tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.MediaCenter;
using Microsoft.MediaCenter.Hosting;
using Microsoft.MediaCenter.UI;
using Microsoft.Win32;
using MovieCollector_MCE.Properties;
using Xunit;

// The add-in keeps its tables, settings and registry values in shared places: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MovieCollector_MCE.Tests
{
    /// <summary>
    /// Starts the add-in as Media Center does (Initialize, then Launch with the stand-in host), with
    /// fresh settings and registry values, then the start page on the tests' own collection.
    /// </summary>
    public static class Addin
    {
        public const string Key = @"HKEY_LOCAL_MACHINE\Software\Cynolia.com\Movie\MCE";
        public const string Key64 = @"HKEY_LOCAL_MACHINE\Software\Wow6432Node\Cynolia.com\Movie\MCE";
        public const string AppFiles = "/opt/moviecollector";
        public const string Page = "resx://MovieCollector_MCE/MovieCollector_MCE.Resources/";
        public static readonly string Movies = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "movies.xml");

        public static AddInHost Host;

        public static StartPage Start(string startPage = "Movie List", string theme = "Black", string xml = null)
        {
            // Passing false makes a missing subtree no error, so a run on a registry with no such
            // keys still starts.
            Registry.LocalMachine.DeleteSubKeyTree(@"Software\Cynolia.com", false);
            Registry.LocalMachine.DeleteSubKeyTree(@"Software\Wow6432Node", false);
            Settings.Default.Reset();
            // Only the plain key is filled; the Wow6432Node key stays empty unless a test writes
            // it, which is how the fallback tests reach it.
            SetValues(Key, startPage, xml ?? Movies, theme);
            Launch();
            return new StartPage();
        }

        public static void SetValues(string key, string startPage, string xml, string theme)
        {
            // A null start page leaves "Start Page" unset, since Start has just deleted the whole
            // tree.
            if (startPage != null)
            {
                Registry.SetValue(key, "Start Page", startPage);
            }
            Registry.SetValue(key, "XML Path", xml);
            Registry.SetValue(key, "Application Files", AppFiles);
            Registry.SetValue(key, "Theme", theme);
            Registry.SetValue(key, "Transition", "Fade");
            Registry.SetValue(key, "External Player", "1");
            Registry.SetValue(key, "Disable Sounds", "0");
        }

        public static string Launch()
        {
            return Output(() =>
            {
                Host = new AddInHost(new MediaCenterEnvironment());
                MyAddIn addIn = new MyAddIn();
                addIn.Initialize(new Dictionary<string, object>(), new Dictionary<string, object>());
                addIn.Launch(Host);
            });
        }

        /// <summary>What the stand-in host writes (pages shown, dialogs) while the action runs.</summary>
        public static string Output(Action action)
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                // Restoring in finally puts the console back even when the action throws, so later
                // tests still write to the real output.
                Console.SetOut(console);
            }
            return output.ToString();
        }

        public static string[] Titles(VirtualList list)
        {
            // Every item must be a MetaData, or Cast throws, so this only suits the movie lists.
            return list.Cast<MetaData>().Select(m => m.Title).ToArray();
        }

        public static void Order(string order)
        {
            // The lists read the order from the saved settings, so a test saves it here before
            // building or re-sorting a list.
            new SettingsFile().SaveOrder(order);
        }
    }
}
