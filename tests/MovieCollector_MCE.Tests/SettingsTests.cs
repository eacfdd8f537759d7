/*
 * Checks that SettingsFile saves every choice to Settings.Default, that only some of its savers
 * raise PropertyChanged, and that a chosen effect lasts for one object. The Sounds tests read
 * "Disable Sounds" from the plain key, then from the Wow6432Node key when the plain one lacks it,
 * and expect silence when neither holds it. The last test builds a small nested object to check
 * that RepeatRate sets KeyRepeatThreshold through View.Control.
 */
using System.Collections.Generic;
using Microsoft.Win32;
using MovieCollector_MCE.Properties;
using Xunit;

namespace MovieCollector_MCE.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void SettingsFileSavesTheChoices()
        {
            Addin.Start();
            SettingsFile settings = new SettingsFile();
            List<string> changes = new List<string>();
            settings.PropertyChanged += (sender, e) => changes.Add(e.PropertyName);

            settings.SaveLetter("B");
            settings.SaveGenre("Drama");
            settings.SaveSeenIt("No");
            settings.SaveRating("R (Restricted)");
            settings.SaveActor("Tim Allen");
            settings.SaveOrder("YEAR");
            settings.SaveView("LIST");
            settings.SaveIndex("4");
            settings.SaveSearch("GENRE");
            settings.MovieIndex("3");
            settings.SaveEffect("Slide");

            // Reload rereads the stored values, so the asserts show what was saved, not only what
            // is in memory.
            Settings.Default.Reload();
            Settings s = Settings.Default;
            Assert.Equal(new[] { "B", "Drama", "No", "R (Restricted)", "Tim Allen", "YEAR", "LIST", "4", "GENRE", "3" },
                new[] { s.Letter, s.Genre, s.SeenIt, s.Rating, s.Actor, s.Order, s.Views, s.Index, s.Search, s.MovieIndex });
            // Only the view, index, search and effect savers raise PropertyChanged, each under its
            // Get property's name; the others raise nothing.
            Assert.Equal(new[] { "GetView", "GetIndex", "GetSearch", "GetEffects" }, changes);
            Assert.Equal(new[] { "LIST", "4", "GENRE", "Slide" }, new[] { settings.GetView, settings.GetIndex, settings.GetSearch, settings.GetEffects });
            // The effect lasts for this object only.
            Assert.Equal("Fade", s.Effects);
            // CurrentEffect also stays "Fade" after SaveEffect("Slide").
            Assert.Equal("Fade", settings.CurrentEffect);
            Assert.Equal("Fade", new SettingsFile().GetEffects);
        }

        [Fact]
        public void SoundsPlayWhenDisableSoundsIsZero()
        {
            Addin.Start();

            Sounds sounds = new Sounds();

            Assert.Equal("res://ehres!Focus_a.wav", sounds.Focus.ToString());
            Assert.Equal("res://ehres!Select_a.wav", sounds.Select.ToString());
            Assert.Equal("res://ehres!MiniSelect_a.wav", sounds.MiniSelect.ToString());
        }

        [Fact]
        public void SoundsAreSilentOtherwiseAndReadTheWow6432NodeKeyWhenMissing()
        {
            Addin.Start();
            Registry.SetValue(Addin.Key, "Disable Sounds", "1");
            Sounds silent = new Sounds();
            Assert.Null(silent.Focus);
            Assert.Null(silent.Select);
            Assert.Null(silent.MiniSelect);

            // Deleting the plain key's value sends Sounds to the Wow6432Node key.
            Registry.LocalMachine.OpenSubKey(@"Software\Cynolia.com\Movie\MCE", true).DeleteValue("Disable Sounds");
            Registry.SetValue(Addin.Key64, "Disable Sounds", "0");
            Assert.NotNull(new Sounds().Focus);

            // With the value in neither place, the sounds are silent.
            Registry.LocalMachine.OpenSubKey(@"Software\Wow6432Node\Cynolia.com\Movie\MCE", true).DeleteValue("Disable Sounds");
            Assert.Null(new Sounds().Focus);
        }

        /// <summary>
        /// Control, View and Scroller give just the path RepeatRate walks; they are private to the
        /// tests and KeyRepeatThreshold is internal and uint, so RepeatRate reaches it with no
        /// compile-time type.
        /// </summary>
        private class Control
        {
            internal uint KeyRepeatThreshold { get; set; }
        }

        private class View
        {
            public Control Control { get; } = new Control();
        }

        private class Scroller
        {
            public View View { get; } = new View();
        }

        [Fact]
        public void RepeatRateSetsTheScrollersKeyRepeatThreshold()
        {
            Scroller scroller = new Scroller();

            new RepeatRate().FixRepeatRate(scroller, 100);

            // The int 100 passed in arrives as the uint 100.
            Assert.Equal(100u, scroller.View.Control.KeyRepeatThreshold);
        }
    }
}
