/*
 * Checks the details page models against the tests' collection. Open saves a movie index through
 * SettingsFile and then builds Details, and Cast likewise reads the index saved before it is made.
 * The parental control tests set a movie limit on the host's parental controls and capture the
 * console: empty output means the page stayed, and "Page: (left the add-in)" means a wrong PIN
 * went back. CoverFlip is checked to raise PropertyChanged only when its value really changes.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.MediaCenter;
using Microsoft.MediaCenter.UI;
using MovieCollector_MCE.Properties;
using Xunit;

namespace MovieCollector_MCE.Tests
{
    public class DetailsTests
    {
        private static Details Open(string id)
        {
            // Details reads the movie by the index saved here, so the save must come before the
            // constructor.
            new SettingsFile().MovieIndex(id);
            return new Details();
        }

        [Fact]
        public void DetailsShowsTheChosenMovie()
        {
            Addin.Start();

            Details movie = Open("1");

            Assert.Equal("The Game Plan", movie.Title);
            Assert.Equal("#10", movie.Index);
            Assert.Equal("Disney (2007)", movie.Year);
            Assert.Equal("DVD (110)", movie.Format);
            Assert.Equal("DVD", movie.FormatOnly);
            Assert.Equal("PG (Parental Guidance)", movie.Rating);
            Assert.Equal("Seen It: Yes", movie.SeenIt);
            Assert.Equal("Shelf #3", movie.Storage);
            Assert.Equal("Den", movie.Location);
            // The expected plot keeps its inner double space and trailing space exactly.
            Assert.Equal("A father  learns fast. ", movie.Plot);
            // Movie 1's cover file isn't found, so the front cover is Cover.jpg under the
            // Application Files value, joined with a backslash.
            Assert.Equal("file://" + Addin.AppFiles + "\\Cover.jpg", movie.FrontCover.ToString());
            // Building Details also stores the movie's background in the saved settings.
            Assert.Equal("file:///media/gameplan.jpg", Settings.Default.Background);
        }

        [Fact]
        public void DetailsFallBackForMissingFields()
        {
            Addin.Start();

            Details galaxy = Open("3");
            Assert.Equal("No Summary", galaxy.Plot);
            Assert.Equal(1, galaxy.PlotCount);
            Assert.Equal("Box", galaxy.Storage);
            Assert.Equal("1999", galaxy.Year);
            // Movie 3 has no background of its own, so Background takes TempBackground's value.
            Assert.Equal(Settings.Default.TempBackground, Settings.Default.Background);

            // Movie 3 shows its bare year with no studio, while movie 2 gives an empty Year.
            Assert.Equal("", Open("2").Year);
        }

        [Fact]
        public void CastListsActorAndCharacter()
        {
            Addin.Start();
            new SettingsFile().MovieIndex("1");

            Assert.Equal(new[] { "Dwayne Johnson|Dwayne Johnson - Joe Kingman" }, Lines(new Cast()));
        }

        [Fact]
        public void CastLinesWithAMissingNameShowTheOther()
        {
            Addin.Start();
            new SettingsFile().MovieIndex("3");
            // Each line pairs Actor with MyCast: an actor and character give "Actor - Character",
            // a missing character leaves the actor alone, and a missing actor leaves Actor empty
            // and MyCast the character.
            Assert.Equal(new[] { "Tim Allen|Tim Allen - Jason Nesmith", "Dwayne Johnson|Dwayne Johnson", "|Commander Taggart" }, Lines(new Cast()));

            // With the shared cast table cleared, Cast offers a single "No Overview" entry.
            StartPage.DataTable_Cast = null;
            Assert.Equal("No Overview", ((PropertySet)new Cast().Options[0]).Entries["MyCast"]);
        }

        private static string[] Lines(Cast cast)
        {
            return cast.Options.Cast<PropertySet>().Select(p => p.Entries["Actor"] + "|" + p.Entries["MyCast"]).ToArray();
        }

        private static void Limit(int maxAllowed)
        {
            // The add-in looks up the movie limit under "EN-US-MOVIE"; Enabled must be true for it
            // to count.
            Addin.Host.MediaCenterEnvironment.ParentalControls["EN-US-MOVIE"] = new ParentalControlSetting { Enabled = true, MaxAllowed = maxAllowed };
        }

        [Fact]
        public void ParentalControlGoesBackOnAWrongPinAboveTheLimit()
        {
            Addin.Start();
            Limit(2);
            ParentalControl control = new ParentalControl();

            // PinEnteredCorrectly starts false, so the PIN prompt fails and Output catches the
            // page the session goes back to.
            string shown = Addin.Output(() => control.CheckRating("R (Restricted)"));

            Assert.Equal("Enabled", control.PCEnabled);
            // The session had only the start page, so going back leaves the add-in.
            Assert.Equal("Page: (left the add-in)", shown.Trim());
        }

        [Fact]
        public void ParentalControlAsksOnlyAboveTheLimit()
        {
            Addin.Start();
            // 4 is PG-13 on Media Center's movie scale, where R is 6.
            Limit(4);
            ParentalControls controls = Addin.Host.MediaCenterEnvironment.ParentalControls;

            Assert.Equal("", Addin.Output(() => new ParentalControl().CheckRating("PG-13 (Parents Strongly Cautioned)")));
            Assert.NotEqual("", Addin.Output(() => new ParentalControl().CheckRating("R (Restricted)")));
            // An unknown rating is the strictest level.
            Assert.NotEqual("", Addin.Output(() => new ParentalControl().CheckRating("Unrated")));
            controls.PinEnteredCorrectly = true;
            // With a correct PIN nothing is written even above the limit, as the page stays.
            Assert.Equal("", Addin.Output(() => new ParentalControl().CheckRating("NC-17 (No one 17 and under admitted)")));

            // With no movie limit set, every rating asks.
            controls.Clear();
            controls.PinEnteredCorrectly = false;
            ParentalControl none = new ParentalControl();
            // With no "EN-US-MOVIE" entry the control reports Disabled.
            Assert.Equal("Disabled", none.PCEnabled);
            Assert.NotEqual("", Addin.Output(() => none.CheckRating("G (General Audience)")));
        }

        [Fact]
        public void CoverFlipNotifiesOnlyOnAChange()
        {
            CoverFlip flip = new CoverFlip();
            List<string> changes = new List<string>();
            // The handler reads Flip when the event fires, so each entry shows the value after the
            // change.
            flip.PropertyChanged += (sender, e) => changes.Add(e.PropertyName + "=" + flip.Flip);

            flip.Change("Front");
            flip.Change("Back");
            flip.Change("Back");
            flip.Change("Front");

            // The first Change("Front") and the repeated "Back" raise nothing, so Flip starts as
            // "Front" and only real changes notify.
            Assert.Equal(new[] { "Flip=Back", "Flip=Front" }, changes);
        }
    }
}
