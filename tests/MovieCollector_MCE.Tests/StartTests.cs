/*
 * These tests drive the add-in's start-up path: a launch, the StartPage constructor that turns
 * registry values into Settings.Default entries and loads the movie XML into static DataTables,
 * and page navigation. Most tests first set registry values and build a StartPage through Addin,
 * then check Settings.Default or StartPage's static tables. Settings.Default and those tables are
 * shared across tests, so a test sets up the values it reads before asserting them.
 */
using System.IO;
using System.Linq;
using Microsoft.MediaCenter.Hosting;
using Microsoft.Win32;
using MovieCollector_MCE.Properties;
using Xunit;

namespace MovieCollector_MCE.Tests
{
    public class StartTests
    {
        [Fact]
        public void LaunchResetsTheIndexAndOpensTheMenu()
        {
            // A nonzero index is saved first so that reading "0" afterwards shows the launch reset
            // it, rather than a default showing through.
            Settings.Default.Index = "7";
            Settings.Default.Save();

            string shown = Addin.Launch();

            // Reload rereads the persisted settings, so the check sees what Launch saved and not
            // only the in-memory copy.
            Settings.Default.Reload();
            Assert.Equal("0", Settings.Default.Index);
            Assert.Same(Addin.Host, Application.Current.host);
            Assert.NotNull(Application.Current.session);
            // Launch returns the captured output, and after trimming it must be exactly one page
            // line for the Menu page.
            Assert.Equal("Page: " + Addin.Page + "Menu", shown.Trim());
        }

        [Fact]
        public void StartPageSavesTheSettingsAndLoadsTheMovies()
        {
            // Only the start page and theme are passed; the player, effects, view and order values
            // checked below are expected without being supplied here.
            StartPage start = Addin.Start("Movie List", "Black");

            Assert.Null(start.Warning);
            Assert.Equal(Addin.Page + "Movies", start.Page);
            Assert.Equal("1", Settings.Default.ExternalPlayer);
            Assert.Equal("Fade", Settings.Default.Effects);
            Assert.Equal("COVER FLOW", Settings.Default.Views);
            Assert.Equal("TITLE", Settings.Default.Order);
            // The rows are expected in id order 1 to 4, and the first one carries the title, genre
            // and storage device checked next.
            Assert.Equal(new[] { "1", "2", "3", "4" }, StartPage.DataTable_MC.Rows.Cast<System.Data.DataRow>().Select(r => (string)r["id"]));
            System.Data.DataRow first = StartPage.DataTable_MC.Rows[0];
            Assert.Equal("The Game Plan", first["title"]);
            Assert.Equal("Comedy", first["genre"]);
            Assert.Equal("Shelf", first["storagedevice"]);
        }

        [Fact]
        public void FirstLettersComeFromTheSortTitleInUpperCase()
        {
            Addin.Start();

            // "Game Plan", then "300" with no sort title, then "galaxy quest", then "Gremlins" with none.
            Assert.Equal(new[] { "G", "0-9", "G", "G" }, StartPage.DataTable_MC.Rows.Cast<System.Data.DataRow>().Select(r => (string)r["titlefirstletter"]));
        }

        [Fact]
        public void EachStartPageOpensItsPageAndSearch()
        {
            // Each case holds a start page name, the expected page suffix and the search field
            // that should be saved; all four open the same Search page and differ only in that
            // saved field.
            string[][] cases =
            {
                new[] { "Search By Title", "Search", "TITLE" },
                new[] { "Search By Genre", "Search", "GENRE" },
                new[] { "Search By Rating", "Search", "RATING" },
                new[] { "Search By Seen It Status", "Search", "SEEN IT" },
            };
            foreach (string[] c in cases)
            {
                StartPage start = Addin.Start(c[0]);
                Assert.Equal(Addin.Page + c[1], start.Page);
                Assert.Equal(c[2], Settings.Default.Search);
                Assert.Equal("COVER FLOW", Settings.Default.Views);
            }

            // A start page name that is not recognised gives a null Page rather than an exception.
            Assert.Null(Addin.Start("Somewhere Else").Page);
        }

        [Fact]
        public void TheViewDefaultsAreGivenOnlyOnFirstUse()
        {
            Addin.Start();
            // View and order are changed after the first start, and the second StartPage must keep
            // them, so their defaults apply only when nothing has been saved yet.
            new SettingsFile().SaveView("LIST");
            Addin.Order("YEAR");

            new StartPage();

            Assert.Equal("LIST", Settings.Default.Views);
            Assert.Equal("YEAR", Settings.Default.Order);
        }

        [Fact]
        public void TheWow6432NodeKeyIsReadWhenStartPageIsMissing()
        {
            // The start page is null and the file path does not exist, so the values written under
            // Key64 are the ones the new StartPage must use; the Custom theme shows up as a White
            // font colour.
            Addin.Start(null, "Black", "/nowhere/movies.xml");
            Addin.SetValues(Addin.Key64, "Search By Genre", Addin.Movies, "Custom");

            StartPage start = new StartPage();

            Assert.Equal(Addin.Movies, start.XMLfile);
            Assert.Equal(Addin.Page + "Search", start.Page);
            Assert.Equal("White", Settings.Default.FontColor);
        }

        [Fact]
        public void AMissingFileOrAnEmptyCollectionWarnsNoMovies()
        {
            // A path to a file that does not exist gives the NoMovies warning.
            Assert.Equal("NoMovies", Addin.Start("Movie List", "Black", "/nowhere/movies.xml").Warning);

            string empty = Path.GetTempFileName();
            // The file has a root element but no movies, which also warns, leaves Page null and
            // empties the table.
            File.WriteAllText(empty, "<movies/>");
            StartPage start = Addin.Start("Movie List", "Black", empty);

            Assert.Equal("NoMovies", start.Warning);
            Assert.Null(start.Page);
            Assert.Equal(0, StartPage.DataTable_MC.Rows.Count);
        }

        [Fact]
        public void EachThemeSavesItsSettings()
        {
            // Image settings are file URLs under the app files folder joined with backslashes,
            // while resource settings carry the Addin.Page prefix.
            string images = "file://" + Addin.AppFiles + "\\Images\\";
            string resources = Addin.Page;

            Addin.Start("Movie List", "Vista Blue");
            Assert.Equal(new[] { "Transparent", "null", resources + "Scroller_Blue", images + "KeyboardBack_Blue.png", resources + "PlayButton_Blue", "0,28,87", "115,174,250", resources + "Container_Blue", resources + "Container_Blue", images + "VideoBackground_Blue.png", "null" }, Theme());

            Addin.Start("Movie List", "Black");
            Assert.Equal(new[] { "Black", images + "Background_Black.png", resources + "Scroller_Black", images + "KeyboardBack_Black.png", resources + "PlayButton_Black", "Black", "CornflowerBlue", resources + "Container_Black", resources + "Container_Black", images + "VideoBackground_Black.png", images + "Background_Black.png" }, Theme());

            Addin.Start("Movie List", "Transparent");
            Assert.Equal(new[] { "Transparent", resources + "Background_Transparent", resources + "Scroller_Blue", images + "KeyboardBack_Blue.png", resources + "PlayButton_Blue", "0,28,87", "115,174,217", resources + "Container_Blue", resources + "Container_Blue", images + "VideoBackground_Blue.png", resources + "Background_Transparent" }, Theme());

            Addin.Start("Movie List", "Custom");
            // The background file is written after the Custom start, so another StartPage has to
            // be built before it is read; the name is joined to the CustomBackground folder.
            Registry.SetValue(Addin.Key, "Background File", "sky.png");
            new StartPage();
            string sky = "file://" + Addin.AppFiles + "\\CustomBackground\\sky.png";
            Assert.Equal(new[] { "Transparent", sky, resources + "Scroller_Custom", images + "KeyboardBack_Blue.png", resources + "PlayButton_Custom", "Black", "White", resources + "Container_Blue", resources + "Container_Custom", images + "VideoBackground_Blue.png", sky }, Theme());

            // An unknown theme leaves the saved theme as it was.
            Registry.SetValue(Addin.Key, "Theme", "Purple");
            // The font colour stays White from the Custom theme, which shows the unknown theme
            // changed nothing.
            new StartPage();
            Assert.Equal("White", Settings.Default.FontColor);
        }

        /// <summary>
        /// The eleven settings come back in a fixed order, and every expected array in the theme
        /// test depends on that order.
        /// </summary>
        private static string[] Theme()
        {
            Settings s = Settings.Default;
            return new[] { s.Backcolor, s.Background, s.Scrollers, s.KeyboardBack, s.PlayButton, s.Bar, s.FontColor, s.Keyboard, s.KeyboardSearch, s.Overlay, s.TempBackground };
        }

        [Fact]
        public void AMissingExternalPlayerIsSavedAsZero()
        {
            Addin.Start();
            // Opening the key with write access lets the value be deleted, so the next StartPage
            // finds it missing.
            Registry.LocalMachine.OpenSubKey(@"Software\Cynolia.com\Movie\MCE", true).DeleteValue("External Player");

            new StartPage();

            Assert.Equal("0", Settings.Default.ExternalPlayer);
        }

        [Fact]
        public void BackgroundDataFillsCastGenresLinksAndEpisodes()
        {
            StartPage start = Addin.Start();
            // Clearing the cast table first shows that LoadBackgroundData builds it itself rather
            // than reusing one left by an earlier test.
            StartPage.DataTable_Cast = null;

            start.LoadBackgroundData();

            // A cast entry with no actor or no role gives an empty field, as in "3|Dwayne
            // Johnson|".
            Assert.Equal(new[] { "1|Dwayne Johnson|Joe Kingman", "3|Tim Allen|Jason Nesmith", "3|Dwayne Johnson|", "3||Commander Taggart" }, Rows(StartPage.DataTable_Cast));
            Assert.Equal(new[] { "1|Comedy", "1|Family", "2|Action", "3|Comedy" }, Rows(StartPage.DataTable_Genres));
            Assert.Equal(new[] { "1|http://example.org/trailer|Trailer" }, Rows(StartPage.DataTable_Links));
            Assert.Equal(new[] { "e1|Pilot|45|1999-12-25|3" }, Rows(StartPage.DataTable_Episodes));
        }

        private static string[] Rows(System.Data.DataTable table)
        {
            // Each row's values are joined with pipes; a DBNull value turns into an empty string,
            // so missing fields show up as empty positions.
            return table.Rows.Cast<System.Data.DataRow>().Select(r => string.Join("|", r.ItemArray)).ToArray();
        }

        /// <summary>
        /// The subclass exposes LoadPage so the test can open pages directly and build up a
        /// history.
        /// </summary>
        private class PageSession : HistoryOrientedPageSession
        {
            public void Open(string page)
            {
                LoadPage(page, null, null);
            }
        }

        [Fact]
        public void GoBackReturnsToTheLastPage()
        {
            PageSession session = new PageSession();
            // The Application is created only for the side effects of its constructor; the
            // instance itself is not kept.
            new Application(session, Addin.Host);
            string shown = Addin.Output(() =>
            {
                session.Open(Addin.Page + "Menu");
                session.Open(Addin.Page + "Movies");
                // After Menu and then Movies, going back should show Menu again; EndsWith is used
                // because the output also holds the earlier page lines.
                SettingsFile.GoBack();
            });

            Assert.EndsWith("Page: " + Addin.Page + "Menu", shown.Trim());
        }
    }
}
