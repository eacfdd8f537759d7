/*
 * Reads the add-in's registry configuration and loads the movie collection into shared static
 * tables. The constructor reads the native key, rereading everything from the Wow6432Node key when
 * Start Page is missing, stores the theme, transition and external player in application settings,
 * then, if the XML file exists, runs an embedded XSLT over it to fill the movie table and picks
 * the start Page. LoadBackgroundData then fills the cast, genre, link and episode tables the same
 * way with four more stylesheets. Cast and RatingChoice select from these statics, so they see
 * null tables until a StartPage has been built.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Security;
using System.Xml;
using System.Xml.Xsl;
using Microsoft.MediaCenter;
using Microsoft.MediaCenter.Hosting;
using Microsoft.MediaCenter.UI;
using Microsoft.Win32;

namespace MovieCollector_MCE
{
    /// <summary>
    /// Page and Warning are meant to be read after construction: Warning is "NoMovies" when the
    /// file is missing or yields no movie rows, otherwise Page names the start page resource, or
    /// stays null if Start Page matched none of the five names.
    /// </summary>
    public sealed class StartPage : ModelItem
    {
        /// <summary>
        /// Each pair is replaced, not cleared, whenever its loader runs, so code holding an older
        /// DataTable keeps the old rows; each table lives in its own DataSet, so no relations link
        /// them and rows are matched by the id text alone.
        /// </summary>
        public static DataSet DataSet_MC = null;
        public static DataTable DataTable_MC = null;
        public static DataSet DataSet_Cast = null;
        public static DataTable DataTable_Cast = null;
        public static DataSet DataSet_Genres = null;
        public static DataTable DataTable_Genres = null;
        public static DataSet DataSet_Links = null;
        public static DataTable DataTable_Links = null;
        public static DataSet DataSet_Episodes = null;
        public static DataTable DataTable_Episodes = null;

        /// <summary>
        /// Null when neither key has XML Path; File.Exists(null) returns false, so nothing is
        /// loaded in that case.
        /// </summary>
        public string XMLfile;
        string _page;
        public string Page { get { return _page; } set { _page = value; } }
        string _warning;
        public string Warning { get { return _warning; } set { _warning = value; } }
        /// <summary>
        /// Only the Black and Custom themes set Background; otherwise it stays null.
        /// </summary>
        public string Background;
        public string KeyboardBack;
        public string Overlay;
        public string IsComplete;

        //-----------------------------------
        //--------START PAGE-----------------
        //-----------------------------------
        public StartPage()
        {
            // Kept when the registry value is missing: GetValue then returns null, ToString
            // throws, and the catch leaves this value in place.
            string externalplayer = "0";

            // A 64-bit process reading values written by a 32-bit installer finds them under
            // Wow6432Node, hence the second path.
            string settings = @"HKEY_LOCAL_MACHINE\Software\Cynolia.com\Movie\MCE";
            string settings64 = @"HKEY_LOCAL_MACHINE\Software\Wow6432Node\Cynolia.com\Movie\MCE";
            // GetValue returns null for a missing key or value, and the as-string cast also gives
            // null for a value of another type, such as a DWORD.
            string startpage = Registry.GetValue(settings, "Start Page", null) as string;
            XMLfile = Registry.GetValue(settings, "XML Path", null) as string;
            string appfiles = Registry.GetValue(settings, "Application Files", null) as string;
            string backtheme = Registry.GetValue(settings, "Theme", null) as string;
            string transition = Registry.GetValue(settings, "Transition", null) as string;
            string custombackground = Registry.GetValue(settings, "Background File", null) as string;
            try
            {
                // ToString instead of a string cast accepts a numeric value too: a DWORD 1 becomes
                // "1".
                externalplayer = Registry.GetValue(settings, "External Player", null).ToString();
            }
            catch (Exception ex)
            {
                ex.ToString();
            }

            // A missing Start Page is taken to mean the settings live under the Wow6432Node key,
            // so every string value is reread from there, replacing what was read above even with
            // null; External Player keeps its earlier value if this second read fails.
            if (startpage == null)
            {
                startpage = Registry.GetValue(settings64, "Start Page", null) as string;
                XMLfile = Registry.GetValue(settings64, "XML Path", null) as string;
                appfiles = Registry.GetValue(settings64, "Application Files", null) as string;
                backtheme = Registry.GetValue(settings64, "Theme", null) as string;
                transition = Registry.GetValue(settings64, "Transition", null) as string;
                custombackground = Registry.GetValue(settings64, "Background File", null) as string;
                try
                {
                    externalplayer = Registry.GetValue(settings64, "External Player", null).ToString();
                }
                catch (Exception ex)
                {
                    ex.ToString();
                }

            }

            // Save persists the value for later runs as well as this one, whatever theme follows.
            MovieCollector_MCE.Properties.Settings.Default.ExternalPlayer = externalplayer;
            MovieCollector_MCE.Properties.Settings.Default.Save();

            // At most one theme block runs; an unknown or missing Theme leaves every theme setting
            // as saved by an earlier run, and the Background, KeyboardBack and Overlay fields
            // null.
            if (backtheme == "Vista Blue")
            {
                this.KeyboardBack = "file://" + appfiles + "\\Images\\KeyboardBack_Blue.png";
                this.Overlay = "file://" + appfiles + "\\Images\\VideoBackground_Blue.png";
                MovieCollector_MCE.Properties.Settings.Default.Backcolor = "Transparent";
                MovieCollector_MCE.Properties.Settings.Default.Background = "null";
                MovieCollector_MCE.Properties.Settings.Default.Scrollers = "resx://MovieCollector_MCE/MovieCollector_MCE.Resources/Scroller_Blue";
                MovieCollector_MCE.Properties.Settings.Default.KeyboardBack = this.KeyboardBack;
                MovieCollector_MCE.Properties.Settings.Default.PlayButton = "resx://MovieCollector_MCE/MovieCollector_MCE.Resources/PlayButton_Blue";
                // Colors are stored as text, as comma-separated numbers here and as color names in
                // the Black theme.
                MovieCollector_MCE.Properties.Settings.Default.Bar = "0,28,87";
                MovieCollector_MCE.Properties.Settings.Default.FontColor = "115,174,250";
                MovieCollector_MCE.Properties.Settings.Default.Keyboard = "resx://MovieCollector_MCE/MovieCollector_MCE.Resources/Container_Blue";
                MovieCollector_MCE.Properties.Settings.Default.KeyboardSearch = "resx://MovieCollector_MCE/MovieCollector_MCE.Resources/Container_Blue";
                MovieCollector_MCE.Properties.Settings.Default.Overlay = this.Overlay;
                // Each theme block saves its own values; the shared values below are saved again
                // afterwards.
                MovieCollector_MCE.Properties.Settings.Default.Save();

            }
            if (backtheme == "Black")
            {   
                this.Background = "file://" + appfiles + "\\Images\\Background_Black.png";
                this.KeyboardBack = "file://" + appfiles + "\\Images\\KeyboardBack_Black.png";
                this.Overlay = "file://" + appfiles + "\\Images\\VideoBackground_Black.png";
                MovieCollector_MCE.Properties.Settings.Default.Backcolor = "Black";
                MovieCollector_MCE.Properties.Settings.Default.Background = this.Background;
                MovieCollector_MCE.Properties.Settings.Default.Scrollers = "resx://MovieCollector_MCE/MovieCollector_MCE.Resources/Scroller_Black";
                MovieCollector_MCE.Properties.Settings.Default.KeyboardBack = this.KeyboardBack;
                MovieCollector_MCE.Properties.Settings.Default.PlayButton = "resx://MovieCollector_MCE/MovieCollector_MCE.Resources/PlayButton_Black";
                MovieCollector_MCE.Properties.Settings.Default.Bar = "Black";
                MovieCollector_MCE.Properties.Settings.Default.FontColor = "CornflowerBlue";
                MovieCollector_MCE.Properties.Settings.Default.Keyboard = "resx://MovieCollector_MCE/MovieCollector_MCE.Resources/Container_Black";
                MovieCollector_MCE.Properties.Settings.Default.KeyboardSearch = "resx://MovieCollector_MCE/MovieCollector_MCE.Resources/Container_Black";
                MovieCollector_MCE.Properties.Settings.Default.Overlay = this.Overlay;
                MovieCollector_MCE.Properties.Settings.Default.Save();
            }
            // Transparent matches Vista Blue except for a resource background and a different
            // FontColor value.
            if (backtheme == "Transparent")
            {
                this.KeyboardBack = "file://" + appfiles + "\\Images\\KeyboardBack_Blue.png";
                this.Overlay = "file://" + appfiles + "\\Images\\VideoBackground_Blue.png";
                MovieCollector_MCE.Properties.Settings.Default.Backcolor = "Transparent";
                MovieCollector_MCE.Properties.Settings.Default.Background = "resx://MovieCollector_MCE/MovieCollector_MCE.Resources/Background_Transparent";
                MovieCollector_MCE.Properties.Settings.Default.Scrollers = "resx://MovieCollector_MCE/MovieCollector_MCE.Resources/Scroller_Blue";
                MovieCollector_MCE.Properties.Settings.Default.KeyboardBack = this.KeyboardBack;
                MovieCollector_MCE.Properties.Settings.Default.PlayButton = "resx://MovieCollector_MCE/MovieCollector_MCE.Resources/PlayButton_Blue";
                MovieCollector_MCE.Properties.Settings.Default.Bar = "0,28,87";
                MovieCollector_MCE.Properties.Settings.Default.FontColor = "115,174,217";
                MovieCollector_MCE.Properties.Settings.Default.Keyboard = "resx://MovieCollector_MCE/MovieCollector_MCE.Resources/Container_Blue";
                MovieCollector_MCE.Properties.Settings.Default.KeyboardSearch = "resx://MovieCollector_MCE/MovieCollector_MCE.Resources/Container_Blue";
                MovieCollector_MCE.Properties.Settings.Default.Overlay = this.Overlay;
                MovieCollector_MCE.Properties.Settings.Default.Save();
            }
            // The custom image is the file named by the Background File registry value inside the
            // CustomBackground folder under Application Files.
            if (backtheme == "Custom")
            {
                this.Background = "file://" + appfiles + "\\CustomBackground\\" + custombackground;
                this.KeyboardBack = "file://" + appfiles + "\\Images\\KeyboardBack_Blue.png";
                this.Overlay = "file://" + appfiles + "\\Images\\VideoBackground_Blue.png";
                MovieCollector_MCE.Properties.Settings.Default.Backcolor = "Transparent";
                MovieCollector_MCE.Properties.Settings.Default.Background = this.Background;
                MovieCollector_MCE.Properties.Settings.Default.Scrollers = "resx://MovieCollector_MCE/MovieCollector_MCE.Resources/Scroller_Custom";
                MovieCollector_MCE.Properties.Settings.Default.KeyboardBack = this.KeyboardBack;
                MovieCollector_MCE.Properties.Settings.Default.PlayButton = "resx://MovieCollector_MCE/MovieCollector_MCE.Resources/PlayButton_Custom";
                MovieCollector_MCE.Properties.Settings.Default.Bar = "Black";
                MovieCollector_MCE.Properties.Settings.Default.FontColor = "White";
                MovieCollector_MCE.Properties.Settings.Default.Keyboard = "resx://MovieCollector_MCE/MovieCollector_MCE.Resources/Container_Blue";
                MovieCollector_MCE.Properties.Settings.Default.KeyboardSearch = "resx://MovieCollector_MCE/MovieCollector_MCE.Resources/Container_Custom";
                MovieCollector_MCE.Properties.Settings.Default.Overlay = this.Overlay;
                MovieCollector_MCE.Properties.Settings.Default.Save();
            }

            // TempBackground copies whatever Background the settings now hold: the value a theme
            // just wrote, or the saved one when no theme matched.
            MovieCollector_MCE.Properties.Settings.Default.TempBackground = MovieCollector_MCE.Properties.Settings.Default.Background;
            MovieCollector_MCE.Properties.Settings.Default.Effects = transition;
            MovieCollector_MCE.Properties.Settings.Default.Save();

            // Without the file, Warning becomes NoMovies, yet LoadBackgroundData still runs and
            // repeats this check itself.
            bool isFileExist = System.IO.File.Exists(XMLfile);
            if (isFileExist == true)
            {
                //movie start
                DataSet_MC = new DataSet();
                // The table is created with fixed string columns before ReadXml, so rows loaded
                // from the transform output go into the table named movie, and columns such as
                // mpaarating exist for RatingChoice even when a movie lacks that field.
                DataTable_MC = new DataTable("movie");
                DataTable_MC.Columns.Add("id", typeof(string));
                DataTable_MC.Columns.Add("index", typeof(string));
                DataTable_MC.Columns.Add("title", typeof(string));
                DataTable_MC.Columns.Add("titlesort", typeof(string));
                DataTable_MC.Columns.Add("coverfront", typeof(string));
                DataTable_MC.Columns.Add("coverback", typeof(string));
                DataTable_MC.Columns.Add("backdrop", typeof(string));
                DataTable_MC.Columns.Add("plot", typeof(string));
                DataTable_MC.Columns.Add("runtime", typeof(string));
                DataTable_MC.Columns.Add("year", typeof(string));
                DataTable_MC.Columns.Add("mpaarating", typeof(string));
                DataTable_MC.Columns.Add("format", typeof(string));
                DataTable_MC.Columns.Add("genre", typeof(string));
                DataTable_MC.Columns.Add("studio", typeof(string));
                DataTable_MC.Columns.Add("titlefirstletter", typeof(string));
                DataTable_MC.Columns.Add("seenit", typeof(string));
                DataTable_MC.Columns.Add("location", typeof(string));
                DataTable_MC.Columns.Add("storagedevice", typeof(string));
                DataTable_MC.Columns.Add("storageslot", typeof(string));
                DataSet_MC.Tables.Add(DataTable_MC);

                Assembly xsltloc = Assembly.GetExecutingAssembly();
                // The stylesheet is compiled into this assembly as a manifest resource under this
                // name, so renaming or moving it breaks the lookup.
                Stream xslt = xsltloc.GetManifestResourceStream("MovieCollector_MCE.XsltDetails.xslt");
                XmlTextReader reader = new XmlTextReader(xslt);
                // The transform writes into memory and the result is read straight back as XML, so
                // no intermediate file is written.
                MemoryStream stream = new MemoryStream();
                StreamWriter writer = new StreamWriter(stream);
                try
                {
                    XsltSettings settingsxslt = new XsltSettings(true, true);
                    XslCompiledTransform xslTransform = new XslCompiledTransform();
                    XmlResolver resolver = new XmlSecureResolver(new XmlUrlResolver(), XMLfile);
                    XmlReaderSettings readerSettings = new XmlReaderSettings();
                    readerSettings.ProhibitDtd = false;
                    readerSettings.XmlResolver = null;
                    readerSettings.CloseInput = true;
                    // Load compiles the stylesheet read from the embedded resource; a stylesheet
                    // error throws here, before the collection file is opened.
                    xslTransform.Load(XmlReader.Create(reader, readerSettings), settingsxslt, resolver);
                    // The same reader settings apply to both the stylesheet and the user's XML
                    // file, and CloseInput closes the file when its reader is disposed.
                    using (XmlReader collection = XmlReader.Create(XMLfile, readerSettings))
                    {
                        // No argument list is passed, so the stylesheet runs without parameters.
                        xslTransform.Transform(collection, null, writer);
                    }
                    // Flush pushes the writer's buffered text into the MemoryStream and the rewind
                    // lets ReadXml start at the first byte; skipping either leaves ReadXml with
                    // truncated or no input.
                    writer.Flush();
                    stream.Position = 0;
                    // ReadSchema also reads an inline schema if the transform output carries one.
                    DataSet_MC.ReadXml(stream, XmlReadMode.ReadSchema);

                }
                finally
                {
                    // Runs even when loading, transforming or reading throws; closing the writer
                    // also closes the MemoryStream, and since there is no catch the exception
                    // still leaves the constructor.
                    writer.Flush();
                    writer.Close();
                }

                // The row count is compared as text, so "0" means the transform produced no movie
                // rows.
                string thecount = DataTable_MC.Rows.Count.ToString();
                if (thecount == "0")
                {
                    // Page is not set here, so it stays null alongside the warning.
                    this._warning = "NoMovies";
                }
                else
                {
                    // Movie List opens the Movies page; the four search choices share the Search
                    // page and differ only in the Search setting they save.
                    if (startpage == "Movie List")
                    {
                        Page = "resx://MovieCollector_MCE/MovieCollector_MCE.Resources/Movies";
                        // Views and Order get defaults only while Views is empty, so a view chosen
                        // on an earlier run is kept.
                        if (MovieCollector_MCE.Properties.Settings.Default.Views == "")
                        {
                            MovieCollector_MCE.Properties.Settings.Default.Views = "COVER FLOW";
                            MovieCollector_MCE.Properties.Settings.Default.Order = "TITLE";
                            MovieCollector_MCE.Properties.Settings.Default.Save();
                        }
                    }
                    if (startpage == "Search By Title")
                    {
                        Page = "resx://MovieCollector_MCE/MovieCollector_MCE.Resources/Search";
                        MovieCollector_MCE.Properties.Settings.Default.Search = "TITLE";
                        MovieCollector_MCE.Properties.Settings.Default.Save();
                        if (MovieCollector_MCE.Properties.Settings.Default.Views == "")
                        {
                            MovieCollector_MCE.Properties.Settings.Default.Views = "COVER FLOW";
                            MovieCollector_MCE.Properties.Settings.Default.Order = "TITLE";
                            MovieCollector_MCE.Properties.Settings.Default.Save();
                        }
                    }
                    if (startpage == "Search By Genre")
                    {
                        Page = "resx://MovieCollector_MCE/MovieCollector_MCE.Resources/Search";
                        MovieCollector_MCE.Properties.Settings.Default.Search = "GENRE";
                        MovieCollector_MCE.Properties.Settings.Default.Save();
                        if (MovieCollector_MCE.Properties.Settings.Default.Views == "")
                        {
                            MovieCollector_MCE.Properties.Settings.Default.Views = "COVER FLOW";
                            MovieCollector_MCE.Properties.Settings.Default.Order = "TITLE";
                            MovieCollector_MCE.Properties.Settings.Default.Save();
                        }
                    }
                    if (startpage == "Search By Rating")
                    {
                        Page = "resx://MovieCollector_MCE/MovieCollector_MCE.Resources/Search";
                        MovieCollector_MCE.Properties.Settings.Default.Search = "RATING";
                        MovieCollector_MCE.Properties.Settings.Default.Save();
                        if (MovieCollector_MCE.Properties.Settings.Default.Views == "")
                        {
                            MovieCollector_MCE.Properties.Settings.Default.Views = "COVER FLOW";
                            MovieCollector_MCE.Properties.Settings.Default.Order = "TITLE";
                            MovieCollector_MCE.Properties.Settings.Default.Save();
                        }
                    }
                    if (startpage == "Search By Seen It Status")
                    {
                        Page = "resx://MovieCollector_MCE/MovieCollector_MCE.Resources/Search";
                        MovieCollector_MCE.Properties.Settings.Default.Search = "SEEN IT";
                        MovieCollector_MCE.Properties.Settings.Default.Save();
                        if (MovieCollector_MCE.Properties.Settings.Default.Views == "")
                        {
                            MovieCollector_MCE.Properties.Settings.Default.Views = "COVER FLOW";
                            MovieCollector_MCE.Properties.Settings.Default.Order = "TITLE";
                            MovieCollector_MCE.Properties.Settings.Default.Save();
                        }
                    }
                }

            }
            else
            {
                this._warning = "NoMovies";
            }
            // Runs whichever branch was taken, but not when loading the movie table threw, as
            // nothing above catches.
            LoadBackgroundData();
        }


        //-----------------------------------
        //-----------Background--------------
        //-----------Cast and Genres---------
        //-----------------------------------
        public void LoadBackgroundData()
        {
            // Public, so it checks the file itself rather than relying on the constructor's check.
            bool isFileExist = System.IO.File.Exists(XMLfile);
            if (isFileExist == true)
            {
                // The four loaders are independent, but none catches, so an exception in one skips
                // the rest and reaches the caller; after a full run during construction the file
                // has been parsed five times in all.
                this.Cast();
                this.Genres();
                this.Links();
                this.Episodes();
            }
            
        }
        /// <summary>
        /// Fills DataTable_Cast with id, person and character rows; the Cast choice selects from it
        /// by id, so one movie can have many rows.
        /// </summary>
        public void Cast()
        {
            //cast start
            DataSet_Cast = new DataSet();
            // Assigned before the transform runs, so a failure later in this method leaves an
            // empty table, not the previous data or null.
            DataTable_Cast = new DataTable("cast");
            DataTable_Cast.Columns.Add("id", typeof(string));
            DataTable_Cast.Columns.Add("person", typeof(string));
            DataTable_Cast.Columns.Add("character", typeof(string));
            DataSet_Cast.Tables.Add(DataTable_Cast);

            Assembly xsltloc = Assembly.GetExecutingAssembly();
            Stream xslt = xsltloc.GetManifestResourceStream("MovieCollector_MCE.XsltCast.xslt");
            XmlTextReader reader = new XmlTextReader(xslt);
            MemoryStream stream = new MemoryStream();
            StreamWriter writer = new StreamWriter(stream);
            try
            {
                XsltSettings settingsxslt = new XsltSettings(true, true);
                // Each loader builds its own compiled transform, so nothing is reused between
                // calls; calling a loader again rebuilds its table from the file.
                XslCompiledTransform xslTransform = new XslCompiledTransform();
                XmlResolver resolver = new XmlSecureResolver(new XmlUrlResolver(), XMLfile);
                XmlReaderSettings readerSettings = new XmlReaderSettings();
                readerSettings.ProhibitDtd = false;
                readerSettings.XmlResolver = null;
                readerSettings.CloseInput = true;
                xslTransform.Load(XmlReader.Create(reader, readerSettings), settingsxslt, resolver);
                using (XmlReader collection = XmlReader.Create(XMLfile, readerSettings))
                {
                    xslTransform.Transform(collection, null, writer);
                }
                writer.Flush();
                stream.Position = 0;
                // Rows go into the table created above, which Cast looks up by the movie id kept
                // in settings.
                DataSet_Cast.ReadXml(stream, XmlReadMode.ReadSchema);

            }
            finally
            {
                writer.Flush();
                writer.Close();
            }




        }
        /// <summary>
        /// Same pipeline with the XsltGenres stylesheet, giving id and genre rows; several rows can
        /// share one id.
        /// </summary>
        public void Genres()
        {
            //genre start
            DataSet_Genres = new DataSet();
            DataTable_Genres = new DataTable("genres");
            DataTable_Genres.Columns.Add("id", typeof(string));
            DataTable_Genres.Columns.Add("genre", typeof(string));
            DataSet_Genres.Tables.Add(DataTable_Genres);

            Assembly xsltloc = Assembly.GetExecutingAssembly();
            Stream xslt = xsltloc.GetManifestResourceStream("MovieCollector_MCE.XsltGenres.xslt");
            XmlTextReader reader = new XmlTextReader(xslt);
            MemoryStream stream = new MemoryStream();
            StreamWriter writer = new StreamWriter(stream);
            try
            {
                XsltSettings settingsxslt = new XsltSettings(true, true);
                XslCompiledTransform xslTransform = new XslCompiledTransform();
                XmlResolver resolver = new XmlSecureResolver(new XmlUrlResolver(), XMLfile);
                XmlReaderSettings readerSettings = new XmlReaderSettings();
                readerSettings.ProhibitDtd = false;
                readerSettings.XmlResolver = null;
                readerSettings.CloseInput = true;
                xslTransform.Load(XmlReader.Create(reader, readerSettings), settingsxslt, resolver);
                using (XmlReader collection = XmlReader.Create(XMLfile, readerSettings))
                {
                    xslTransform.Transform(collection, null, writer);
                }
                writer.Flush();
                stream.Position = 0;
                // No primary key is defined, so duplicate id and genre pairs are kept as separate
                // rows.
                DataSet_Genres.ReadXml(stream, XmlReadMode.ReadSchema);

            }
            finally
            {
                writer.Flush();
                writer.Close();
            }
        }
        /// <summary>
        /// Same pipeline with the XsltLinks stylesheet, giving id, url and description rows.
        /// </summary>
        public void Links()
        {
            //link start
            DataSet_Links = new DataSet();
            // As with the cast table, a failure after this assignment leaves DataTable_Links as
            // the new empty table.
            DataTable_Links = new DataTable("links");
            DataTable_Links.Columns.Add("id", typeof(string));
            DataTable_Links.Columns.Add("url", typeof(string));
            DataTable_Links.Columns.Add("description", typeof(string));
            DataSet_Links.Tables.Add(DataTable_Links);

            Assembly xsltloc = Assembly.GetExecutingAssembly();
            Stream xslt = xsltloc.GetManifestResourceStream("MovieCollector_MCE.XsltLinks.xslt");
            XmlTextReader reader = new XmlTextReader(xslt);
            MemoryStream stream = new MemoryStream();
            StreamWriter writer = new StreamWriter(stream);
            try
            {
                XsltSettings settingsxslt = new XsltSettings(true, true);
                XslCompiledTransform xslTransform = new XslCompiledTransform();
                XmlResolver resolver = new XmlSecureResolver(new XmlUrlResolver(), XMLfile);
                XmlReaderSettings readerSettings = new XmlReaderSettings();
                readerSettings.ProhibitDtd = false;
                readerSettings.XmlResolver = null;
                readerSettings.CloseInput = true;
                xslTransform.Load(XmlReader.Create(reader, readerSettings), settingsxslt, resolver);
                using (XmlReader collection = XmlReader.Create(XMLfile, readerSettings))
                {
                    xslTransform.Transform(collection, null, writer);
                }
                writer.Flush();
                stream.Position = 0;
                DataSet_Links.ReadXml(stream, XmlReadMode.ReadSchema);

            }
            finally
            {
                writer.Flush();
                writer.Close();
            }
        }
        /// <summary>
        /// Same pipeline with the XsltEpisodes stylesheet, giving id, title, runtime, firstairdate
        /// and movielink rows, all stored as strings.
        /// </summary>
        public void Episodes()
        {
            //episode start
            DataSet_Episodes = new DataSet();
            DataTable_Episodes = new DataTable("episodes");
            DataTable_Episodes.Columns.Add("id", typeof(string));
            DataTable_Episodes.Columns.Add("title", typeof(string));
            DataTable_Episodes.Columns.Add("runtime", typeof(string));
            DataTable_Episodes.Columns.Add("firstairdate", typeof(string));
            DataTable_Episodes.Columns.Add("movielink", typeof(string));
            DataSet_Episodes.Tables.Add(DataTable_Episodes);

            Assembly xsltloc = Assembly.GetExecutingAssembly();
            Stream xslt = xsltloc.GetManifestResourceStream("MovieCollector_MCE.XsltEpisodes.xslt");
            XmlTextReader reader = new XmlTextReader(xslt);
            MemoryStream stream = new MemoryStream();
            StreamWriter writer = new StreamWriter(stream);
            try
            {
                XsltSettings settingsxslt = new XsltSettings(true, true);
                XslCompiledTransform xslTransform = new XslCompiledTransform();
                XmlResolver resolver = new XmlSecureResolver(new XmlUrlResolver(), XMLfile);
                XmlReaderSettings readerSettings = new XmlReaderSettings();
                readerSettings.ProhibitDtd = false;
                readerSettings.XmlResolver = null;
                readerSettings.CloseInput = true;
                xslTransform.Load(XmlReader.Create(reader, readerSettings), settingsxslt, resolver);
                using (XmlReader collection = XmlReader.Create(XMLfile, readerSettings))
                {
                    xslTransform.Transform(collection, null, writer);
                }
                writer.Flush();
                stream.Position = 0;
                // Dates and runtimes stay text here; any parsing is left to whoever reads the
                // table.
                DataSet_Episodes.ReadXml(stream, XmlReadMode.ReadSchema);

            }
            finally
            {
                // Same cleanup as the other loaders: the writer and its MemoryStream are closed
                // whether or not the read succeeded.
                writer.Flush();
                writer.Close();
            }
        }
    }
}
