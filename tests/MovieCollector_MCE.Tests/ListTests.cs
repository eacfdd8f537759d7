/*
 * Checks the movie list models built from filters saved in settings: a letter, a genre, an actor,
 * a rating or a seen-it status. Each test saves a filter through SettingsFile, builds the model,
 * and compares titles after Addin.Order saves CUSTOM, TITLE or YEAR and the same model re-sorts.
 * Other tests cover the choice lists with their movie counts and the placeholders of an empty
 * collection, the cover the host asks for through RequestSlowDataHandler, the default cover
 * LoadImage falls back to, and JumpInList's search from a position.
 */
using System;
using System.Collections;
using System.Linq;
using Microsoft.MediaCenter.UI;
using Xunit;

namespace MovieCollector_MCE.Tests
{
    /// <summary>
    /// Each list starts in the CUSTOM order: under Mono, DataTable.Select with an empty sort can take
    /// the order of an earlier sorted Select with the same filter.
    /// </summary>
    public class ListTests
    {
        /// <summary>
        /// The TITLE order: Galaxy Quest before The Game Plan.
        /// </summary>
        private static readonly string[] GalaxyFirst = { "Galaxy Quest", "The Game Plan" };
        /// <summary>
        /// The table order, and also the YEAR order, where The Game Plan (2007) comes before Galaxy
        /// Quest (1999), newest first.
        /// </summary>
        private static readonly string[] GamePlanFirst = { "The Game Plan", "Galaxy Quest" };

        /// <summary>
        /// Makes the list in the CUSTOM order (table order), then sorts it by TITLE and by YEAR. The
        /// titles in last come after those two in every order.
        /// </summary>
        private static void ListsInEachOrder<T>(Func<T> make, Func<T, VirtualList> items, Action<T> byTitle, Action<T> byYear, params string[] last)
        {
            // The order is saved before make runs, since the model reads it when it is built.
            Addin.Order("CUSTOM");
            T list = make();
            Assert.Equal(GamePlanFirst.Concat(last), Addin.Titles(items(list)));

            Addin.Order("TITLE");
            // The same object is re-sorted; the list is not rebuilt.
            byTitle(list);
            Assert.Equal(GalaxyFirst.Concat(last), Addin.Titles(items(list)));

            Addin.Order("YEAR");
            // For Filter the year step goes through Update, while the other models just call Sort
            // again.
            byYear(list);
            Assert.Equal(GamePlanFirst.Concat(last), Addin.Titles(items(list)));
            // The lists ask for covers lazily, item by item, once built.
            Assert.True(items(list).EnableSlowDataRequests);
        }

        [Fact]
        public void FilterListsALetterInEachOrder()
        {
            Addin.Start();
            new SettingsFile().SaveLetter("G");

            // Gremlins has no titlesort: the TITLE order sorts it by its title.
            ListsInEachOrder(() => new Filter(), f => f.MovieItems, f => f.Sort(), f => f.Update(), "Gremlins");
        }

        [Fact]
        public void FilterFindsDigitsUnderHash()
        {
            Addin.Start();
            new SettingsFile().SaveLetter("#");

            // "#" gathers titles that start with a digit, here only "300".
            Assert.Equal(new[] { "300" }, Addin.Titles(new Filter().MovieItems));
        }

        [Fact]
        public void FilterShowsADialogAndEveryMovieForALetterWithNoMovies()
        {
            Addin.Start();
            new SettingsFile().SaveLetter("Q");
            Filter filter = null;

            // The dialog is raised while the constructor runs, so the Filter is assigned inside
            // the captured action.
            string shown = Addin.Output(() => filter = new Filter());

            Assert.Equal("Dialog: NO MOVIES STARTING WITH Q - Please press OK and try another letter", shown.Trim());
            // A letter with no movies falls back to all four movies of the collection.
            Assert.Equal(new[] { "300", "Galaxy Quest", "The Game Plan", "Gremlins" }, Addin.Titles(filter.MovieItems));
        }

        [Fact]
        public void GenresListsAGenreInEachOrder()
        {
            Addin.Start();
            new SettingsFile().SaveGenre("Comedy");

            ListsInEachOrder(() => new Genres(), g => g.MovieItems, g => g.Sort(), g => g.Sort());
        }

        [Fact]
        public void ActorsListsAnActorsMoviesInEachOrder()
        {
            Addin.Start();
            new SettingsFile().SaveActor("Dwayne Johnson");

            ListsInEachOrder(() => new Actors(), a => a.MovieItems, a => a.Sort(), a => a.Sort());
        }

        [Fact]
        public void RatingsListsARatingInEachOrder()
        {
            Addin.Start();
            new SettingsFile().SaveRating("PG (Parental Guidance)");

            ListsInEachOrder(() => new Ratings(), r => r.MovieItems, r => r.Sort(), r => r.Sort());
        }

        [Fact]
        public void SeenItsListsAStatusInEachOrder()
        {
            Addin.Start();
            new SettingsFile().SaveSeenIt("Yes");

            ListsInEachOrder(() => new SeenIts(), s => s.MovieItems, s => s.Sort(), s => s.Sort());
        }

        [Fact]
        public void ChoicesCountTheMovies()
        {
            Addin.Start();

            // Each option pairs a value with its count, always as "N movies", even "1 movies".
            Assert.Equal(new[] { "Action: 1 movies", "Comedy: 2 movies", "Family: 1 movies" }, Options(new GenreChoice(), "Genre"));
            Assert.Equal(new[] { "PG (Parental Guidance): 2 movies", "R (Restricted): 2 movies" }, Options(new RatingChoice(), "Rating"));
            Assert.Equal(new[] { "No: 2 movies", "Yes: 2 movies" }, Options(new SeenItChoice(), "SeenIt"));
        }

        [Fact]
        public void ChoicesOfAnEmptyCollectionShowPlaceholders()
        {
            string empty = System.IO.Path.GetTempFileName();
            System.IO.File.WriteAllText(empty, "<movies/>");
            // The collection file holds only an empty movies element.
            Addin.Start("Movie List", "Black", empty);

            Assert.Equal(new[] { "No Genres: " }, Options(new GenreChoice(), "Genre"));
            Assert.Equal(new[] { "No Ratings: " }, Options(new RatingChoice(), "Rating"));
            // Each placeholder has an empty Total, hence the bare ": ".
            Assert.Equal(new[] { "No Data: " }, Options(new SeenItChoice(), "SeenIt"));
        }

        private static string[] Options(Choice choice, string key)
        {
            return choice.Options.Cast<PropertySet>().Select(p => p.Entries[key] + ": " + p.Entries["Total"]).ToArray();
        }

        [Fact]
        public void TheListLoadsACoverWhenTheHostAsksForIt()
        {
            Addin.Start();
            new SettingsFile().SaveLetter("G");
            VirtualList items = new Filter().MovieItems;
            // Item 1 is The Game Plan; its Covers stays null until asked for, while fields like
            // Plot are already filled.
            MetaData movie = (MetaData)items[1];
            Assert.Null(movie.Covers);
            Assert.Equal("A father  learns fast. ", movie.Plot);

            // Called as the host would when item 1 comes into view.
            items.RequestSlowDataHandler(items, 1);

            // The Game Plan's cover file is missing, so the default cover stands in.
            Assert.Equal("file://" + Addin.AppFiles + "\\Cover.jpg", movie.Covers.ToString());
        }

        [Fact]
        public void LoadImageTakesAnExistingFileElseTheDefaultCover()
        {
            Addin.Start();
            string cover = System.IO.Path.GetTempFileName();
            Assert.Equal("file://" + cover, SettingsFile.LoadImage(cover).ToString());

            // With the plain key's value gone, LoadImage reads Application Files from the
            // Wow6432Node key.
            Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Cynolia.com\Movie\MCE", true).DeleteValue("Application Files");
            Microsoft.Win32.Registry.SetValue(Addin.Key64, "Application Files", "/srv/wow");
            // "/nowhere.jpg" doesn't exist, so Cover.jpg under the Wow6432Node folder is returned.
            Assert.Equal("file:///srv/wow\\Cover.jpg", SettingsFile.LoadImage("/nowhere.jpg").ToString());
        }

        [Fact]
        public void JumpInListFindsTheFirstTitleFromTheCurrentPosition()
        {
            Addin.Start();
            new SettingsFile().SaveLetter("G");
            IList items = new Filter().MovieItems;
            JumpInList jump = new JumpInList();

            // Case aside, "the" searched from 0 finds The Game Plan at 1: JILindex 1 and Jump 1.
            jump.FindMovie("the", 0, items);
            Assert.Equal(1, jump.JILindex);
            Assert.Equal(1, jump.Jump);

            // Galaxy Quest sits at 0, before the start position 1, so it isn't found: JILindex -1
            // and Jump 0.
            jump.FindMovie("GAL", 1, items);
            Assert.Equal(-1, jump.JILindex);
            Assert.Equal(0, jump.Jump);
        }

        [Fact]
        public void JumpInListKeepsItsPlaceForNoTextOrNoMatch()
        {
            Addin.Start();
            new SettingsFile().SaveLetter("G");
            IList items = new Filter().MovieItems;
            JumpInList jump = new JumpInList();
            jump.FindMovie("the", 0, items);

            // Empty text leaves the earlier match untouched, Jump included.
            jump.FindMovie("", 0, items);
            Assert.Equal(1, jump.JILindex);
            Assert.Equal(1, jump.Jump);

            // No match from 0 keeps JILindex at 1 but sets Jump to 0.
            jump.FindMovie("zzz", 0, items);
            Assert.Equal(1, jump.JILindex);
            Assert.Equal(0, jump.Jump);
        }
    }
}
