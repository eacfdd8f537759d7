using System;
using Microsoft.MediaCenter;
using Microsoft.MediaCenter.Hosting;
using Microsoft.MediaCenter.UI;
using System.Collections.Generic;

namespace MovieCollector_MCE
{
    /// <summary>
    /// Maps an age rating string to a level of the Media Center movie scale (1 G, 3 PG, 4 PG-13,
    /// 6 R, 7 NC-17) and asks for the PIN when that level exceeds the Media Center movie limit.
    /// </summary>
    public class ParentalControl
    {
        int max;
        int ratingvalue;
        //-----------------------------------
        //--------PARENTAL CONTROL-----------
        //-----------------------------------
        private string pcenabled;
        public string PCEnabled { get { return pcenabled; } set { pcenabled = value; } }
        
        public void CheckRating(string rating)
        {
            // Any rating not listed below, including null or empty, gets 8, the strictest level,
            // so it always prompts unless the limit reaches 8.
            ratingvalue = 8;
            if (rating == "G (General Audience)")
            {
                ratingvalue = 1;
            }
            if (rating == "PG (Parental Guidance)")
            {
                ratingvalue = 3;
            }
            if (rating == "PG (Parental Guidance Suggested)")
            {
                ratingvalue = 3;
            }
            if (rating == "PG-13 (Parental Guidance)")
            {
                ratingvalue = 4;
            }
            if (rating == "PG-13 (Parental Guidance Suggested)")
            {
                ratingvalue = 4;
            }
            if (rating == "PG-13 (Parents Strongly Cautioned)")
            {
                ratingvalue = 4;
            }
            if (rating == "R (Restricted)")
            {
                ratingvalue = 6;
            }
            if (rating == "NC-17 (No one 17 and under admitted)")
            {
                ratingvalue = 7;
            }
            // max stays 0 when the settings could not be read, so every title then prompts for the
            // PIN.
            if (max < ratingvalue)
            {
                AddInHost.Current.MediaCenterEnvironment.ParentalControls.PromptForPin(CheckPin);
            }
        }
        public void CheckPin(bool pinEnteredCorrectly)
        {
            if (!pinEnteredCorrectly)
            {
                // Going back is deferred to the UI thread by 1 ms rather than done inside the PIN
                // callback.
                Microsoft.MediaCenter.UI.Application.DeferredInvoke(NoAccess, null, new TimeSpan(0, 0, 0, 0, 1));
            }
        }
        public static void NoAccess(object args)
        {
            Application.Current.session.BackPage();
        }
        public ParentalControl()
        {
            pcenabled = "Disabled";
            try
            {
                // On failure the catch leaves PCEnabled as "Disabled" and max at 0.
                Dictionary<string, ParentalControlSetting> pc =
                    AddInHost.Current.MediaCenterEnvironment.ParentalControls;
                ParentalControlSetting setting = pc["EN-US-MOVIE"];
                if (setting.Enabled)
                {
                    pcenabled = "Enabled";
                }
                max = setting.MaxAllowed;
            }
            catch (Exception exparental)
            {

            }
        }
    }   
}
