using Microsoft.MediaCenter.UI;
using System;
using System.IO;
using System.Diagnostics;
using System.Threading;
using Microsoft.Win32;

namespace MovieCollector_MCE
{
    /// <summary>
    /// This class represents the information stored in settings files.
    /// </summary>
    public class SettingsFile : ModelItem
    {
        /// <summary>
        /// Grab Values from the settings
        /// </summary>
        private string getview;

        //To Set the Effect
        private string geteffects;

        //To Set the Title Index
        private string getindex;

        //To Set the Searching Criteria
        private string getsearch;


        /// <summary>
        /// Grab set values from the settings
        /// </summary>
        private string currenteffect;



        /// <summary>
        /// The View settings for pages
        /// </summary>
        public string GetView
        {
            get
            {
                return getview;
            }
            set 
            { 
                getview = value;
                // FirePropertyChanged lets UI bindings on this property refresh.
                FirePropertyChanged("GetView");
            }
        }
        /// <summary>
        /// To Set the effect
        /// </summary>
        public string GetEffects
        {
            get
            {
                return geteffects;
            }
            set
            {
                geteffects = value;
                FirePropertyChanged("GetEffects");
            }
        }

        public string GetIndex
        {
            get
            {
                return getindex;
            }
            set
            {
                getindex = value;
                FirePropertyChanged("GetIndex");
            }
        }

        public string GetSearch
        {
            get
            {
                return getsearch;
            }
            set
            {
                getsearch = value;
                FirePropertyChanged("GetSearch");
            }
        }



        /// <summary>
        /// Current Effect Used
        /// </summary>
        public string CurrentEffect
        {
            get
            {
                return currenteffect;
            }
        }


        /// <summary>
        /// 6 is the Win32 ShowWindow command for minimizing a window.
        /// </summary>
        private int SW_MINIMIZE = 6;


        /// <summary>
        /// Constructor:  Class that represents information stored in settings file.
        /// </summary>
        public SettingsFile()
        {

            //Grab the View Settings
            GetView = Properties.Settings.Default.Views;

            // CurrentEffect is a snapshot taken here. SaveEffect changes only GetEffects, so
            // CurrentEffect keeps the startup value.
            currenteffect = Properties.Settings.Default.Effects;

            //Grab Effect Setting
            GetEffects = Properties.Settings.Default.Effects;

            //Grab Title Setting
            GetIndex = Properties.Settings.Default.Index;

            //Grab Search Setting
            GetSearch = Properties.Settings.Default.Search;

        }


        /// <summary>
        /// Playing a DVD using VCD
        /// </summary>
        public void PlayDVD()
        {
            //This will stop and wait on any preview playing before casting the new movie
            try
            {
                //Wait 5 seconds for the preview to stop
                Microsoft.MediaCenter.Hosting.AddInHost.Current.MediaCenterEnvironment.MediaExperience.Transport.PlayRate = 0.0f;
                // Pausing the transport stops any preview before the disc starts. The 5 second
                // sleep blocks the calling thread. Any failure here is swallowed, so playback goes
                // on even when no media experience is available.
                Thread.Sleep(5000);
            }
            catch (Exception ex)
            {
                ex.ToString();
            }

            string reg_key = @"HKEY_LOCAL_MACHINE\Software\Elaborate Bytes\VirtualCloneDrive";
            // Registry.GetValue returns null when the key or value is absent. Appending to null
            // yields just "\VCDMount.exe", so the later mount and unmount starts depend on this
            // value being present.
            string proc_name = Registry.GetValue(reg_key, "Install_Dir", null) as string;

            //Exe to execute
            proc_name += @"\VCDMount.exe";

            //DVD ISO to play
            string iso = @"D:\Media\Movies\THE GAME PLAN\rep-thegplan.iso";

            //Executing TotalMedia to play the DVD and be seen
            Process proc1 = new Process();
            // The player is started before the image is mounted, and the 15 second wait gives it
            // time to come up first.
            proc1.StartInfo.FileName = @"C:\Program Files\ArcSoft\TotalMedia Theatre\uMCEDVDPlayer.exe";
            proc1.Start();

            //Wait 15 seconds for everything to kick off
            Thread.Sleep(15000);

            // prc[0] assumes the Media Center shell process is running. With no match the array is
            // empty and indexing it throws.
            Process[] prc = Process.GetProcessesByName("ehshell");
            IntPtr hWnd = prc[0].MainWindowHandle;
            foreach (Process shell in prc)
            {
                shell.Dispose();
            }

            //Minimize Media Center so that the player can take the front seat
            Links.ShowWindow(hWnd, SW_MINIMIZE);



            // Execute VCD ISO Mount with proper parameters for the DVD
            Process proc2 = new Process();
            proc2.StartInfo.FileName = proc_name;
            // Wrapping the path in quotes passes it as one argument even though it contains
            // spaces.
            proc2.StartInfo.Arguments = "\"" + iso + "\"";
            proc2.Start();
            proc2.Dispose();

            //Wait for the process to end before demounting the drive
            proc1.WaitForExit();
            proc1.Dispose();

            //Dismount the DVD
            Process proc3 = new Process();
            // This only runs after WaitForExit returns, so the image stays mounted for as long as
            // the player is open. "/u" is passed to the same executable to unmount it.
            proc3.StartInfo.FileName = proc_name;
            proc3.StartInfo.Arguments = "/u";
            proc3.Start();
            proc3.Dispose();
        }


        /// <summary>
        /// Save the Letter Value
        /// </summary>
        public void SaveLetter(string Doc)
        {
                MovieCollector_MCE.Properties.Settings.Default.Letter = Doc;
                MovieCollector_MCE.Properties.Settings.Default.Save();
        }
        /// <summary>
        /// Save the Genre Value
        /// </summary>
        public void SaveGenre(string Doc)
        {
                MovieCollector_MCE.Properties.Settings.Default.Genre = Doc;
                MovieCollector_MCE.Properties.Settings.Default.Save();
        }
        /// <summary>
        /// Save the SeenIt Value
        /// </summary>
        public void SaveSeenIt(string Doc)
        {
                MovieCollector_MCE.Properties.Settings.Default.SeenIt = Doc;
                MovieCollector_MCE.Properties.Settings.Default.Save();
        }
        /// <summary>
        /// Save the Rating Value
        /// </summary>
        public void SaveRating(string Doc)
        {
                MovieCollector_MCE.Properties.Settings.Default.Rating = Doc;
                MovieCollector_MCE.Properties.Settings.Default.Save();
        }
        /// <summary>
        /// Save the Actor Value
        /// </summary>
        public void SaveActor(string Doc)
        {
                MovieCollector_MCE.Properties.Settings.Default.Actor = Doc;
                MovieCollector_MCE.Properties.Settings.Default.Save();
        }
        /// <summary>
        /// Save the SortOrder popup value
        /// </summary>
        public void SaveOrder(string Doc)
        {
            MovieCollector_MCE.Properties.Settings.Default.Order = Doc;
            MovieCollector_MCE.Properties.Settings.Default.Save();
        }
        /// <summary>
        /// Save the View used
        /// </summary>
        public void SaveView(string Doc)
        {
            MovieCollector_MCE.Properties.Settings.Default.Views = Doc;
            MovieCollector_MCE.Properties.Settings.Default.Save();
            // The value is read back after Save so bound views are notified with the value that
            // was actually stored.
            GetView = MovieCollector_MCE.Properties.Settings.Default.Views;
        }

        /// <summary>
        /// Save the Effect
        /// </summary>
        public void SaveEffect(string Doc)
        {
            // Unlike the other savers, this does not write to or save the settings. The effect
            // lasts only for the life of this object.
            GetEffects = Doc;
        }


        /// <summary>
        /// Save the Title Index Setting
        /// </summary>
        public void SaveIndex(string Doc)
        {
            MovieCollector_MCE.Properties.Settings.Default.Index = Doc;
            MovieCollector_MCE.Properties.Settings.Default.Save();
            GetIndex = MovieCollector_MCE.Properties.Settings.Default.Index;
        }

        /// <summary>
        /// Save the Search Setting
        /// </summary>
        public void SaveSearch(string Doc)
        {
            MovieCollector_MCE.Properties.Settings.Default.Search = Doc;
            MovieCollector_MCE.Properties.Settings.Default.Save();
            GetSearch = MovieCollector_MCE.Properties.Settings.Default.Search;
        }

        /// <summary>
        /// Save the Details Page Movie Index based on the selection of movie
        /// </summary>
        public void MovieIndex(string Doc)
        {
            // The Details constructor reads this value to choose which film row to show, so it
            // must be saved before Details is created.
            MovieCollector_MCE.Properties.Settings.Default.MovieIndex = Doc;
            MovieCollector_MCE.Properties.Settings.Default.Save();

        }


        /// <summary>
        /// Go Back Function
        /// </summary>
        public static void GoBack()
        {
            // Navigation goes through the shared application session, not through this instance.
            Application.Current.session.BackPage();
        }


        /// <summary>
        /// Loads images if file exist or not
        /// </summary>
        public static Image LoadImage(string imageName)
        {

            // Failures from the primary path fall back to the default cover. The fallback itself
            // is outside any try, so an exception there reaches the caller.
            try
            {

                //Check to see if image is in path first
                if (File.Exists(imageName))
                {
                    return new Image("file://" + imageName);
                }
                else
                {
                    //Grab the registry Keys
                    string reg_key64 = @"HKEY_LOCAL_MACHINE\Software\Cynolia.com\Movie\MCE";

                    string reg_key32 = @"HKEY_LOCAL_MACHINE\Software\Wow6432Node\Cynolia.com\Movie\MCE";

                    // The 64-bit location is tried first, then the Wow6432Node one. If both are
                    // missing, cover stays null and the result becomes a URI of just "\Cover.jpg".
                    string cover = Registry.GetValue(reg_key64, "Application Files", null) as string;

                    if(cover == null)
                    {
                        cover = Registry.GetValue(reg_key32, "Application Files", null) as string;
                    }
                    cover = cover + "\\Cover.jpg";

                    return new Image("file://" + cover);
                }
                

            }

            catch (Exception)
            {
                
                //Grab the registry Keys
                string reg_key64 = @"HKEY_LOCAL_MACHINE\Software\Cynolia.com\Movie\MCE";

                string reg_key32 = @"HKEY_LOCAL_MACHINE\Software\Wow6432Node\Cynolia.com\Movie\MCE";

                string cover = Registry.GetValue(reg_key64, "Application Files", null) as string;

                if(cover == null)
                {
                   cover = Registry.GetValue(reg_key32, "Application Files", null) as string;
                }

                cover = cover + "\\Cover.jpg";

                return new Image("file://" + cover);
            }
        }


    }

}
