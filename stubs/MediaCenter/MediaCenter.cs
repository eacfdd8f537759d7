// Stand-in for the Windows Media Center SDK (Microsoft.MediaCenter), which only Windows Media Center
// provides: the environment the host hands the add-in. Its dialog writes to the console, and the PIN
// prompt answers "not entered correctly" unless a test sets PinEnteredCorrectly.
using System;
using System.Collections.Generic;

namespace Microsoft.MediaCenter
{
    public class MediaCenterEnvironment
    {
        private readonly ParentalControls parentalControls = new ParentalControls();
        private readonly MediaExperience mediaExperience = new MediaExperience();

        public ParentalControls ParentalControls
        {
            get { return parentalControls; }
        }

        public MediaExperience MediaExperience
        {
            get { return mediaExperience; }
        }

        public void Dialog(string text, string caption, DialogButtons buttons, int timeout, bool isModal)
        {
            Console.WriteLine("Dialog: " + caption + " - " + text);
        }
    }

    public enum DialogButtons
    {
        Ok = 1
    }

    public class MediaExperience
    {
        private readonly MediaTransport transport = new MediaTransport();

        public MediaTransport Transport
        {
            get { return transport; }
        }
    }

    public class MediaTransport
    {
        public float PlayRate { get; set; }
    }

    /// <summary>The parental control settings by key, such as "EN-US-MOVIE".</summary>
    public class ParentalControls : Dictionary<string, ParentalControlSetting>
    {
        public bool PinEnteredCorrectly { get; set; }

        public void PromptForPin(Action<bool> callback)
        {
            callback(PinEnteredCorrectly);
        }
    }

    public class ParentalControlSetting
    {
        public bool Enabled { get; set; }

        public int MaxAllowed { get; set; }
    }
}
