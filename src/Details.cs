/*
 * Builds the display data for one movie by looking up the row in StartPage.DataTable_MC whose id
 * matches the saved MovieIndex setting. The constructor does all the work: it copies the row's
 * columns into fields, derives combined strings for storage, plot, format and studio/year, and
 * points the Background setting at the movie's backdrop. The properties then expose those fields,
 * and only Index and SeenIt add text when read. Setters just store the value, so changing Studio,
 * YearOnly or Runtime later does not rebuild Year or Format.
 */
using Microsoft.MediaCenter.UI;
using System;
using System.Data;
using System.Text.RegularExpressions;

namespace MovieCollector_MCE
{

    public class Details : ModelItem
    {
        /// <summary>
        /// Information stored in the DataTable_MC
        /// </summary>
        private string id;
        private string index;
        private string title;
        private string titlesort;
        private string plot;
        private int plotcount;
        private string year;
        private string yearonly;
        private string studio;
        private string runtime;
        private string rating;
        private string format;
        private string formatonly;
        private Image frontcover;
        private Image backcover;
        private string backdrop;
        private int linkcount;
        private string seenit;
        private string location;
        private string storage;




        /// <summary>
        /// Reads the selected id from settings at construction time. If no row matches, every field
        /// except linkcount stays null. If several rows match, each one overwrites the fields in
        /// turn and the last one wins.
        /// </summary>
        public Details()
        {
            string movieindex = MovieCollector_MCE.Properties.Settings.Default.MovieIndex;

            // Fixed at 3 here. Nothing else in this class changes it apart from the LinkCount
            // setter.
            linkcount = 3;

            // Single quotes are doubled so an id such as O'Neil stays inside the DataTable filter
            // literal. A null setting becomes an empty string so that Replace does not throw.
            string filter = string.Format("id = '{0}'", (movieindex ?? "").Replace("'", "''"));
                DataRow[] result = StartPage.DataTable_MC.Select(filter);
                foreach (DataRow myrow in result)
                {
                   this.id = myrow["id"].ToString();
                   this.index = myrow["index"].ToString();
                   this.title = myrow["title"].ToString();
                   this.titlesort = myrow["titlesort"].ToString();
                   this.plot = myrow["plot"].ToString();

                   this.year = myrow["year"].ToString();
                   // Kept separately from year because year is overwritten with the studio/year
                   // text further down.
                   this.yearonly = myrow["year"].ToString();

                   this.studio = myrow["studio"].ToString();
                   this.runtime = myrow["runtime"].ToString();
                   this.rating = myrow["mpaarating"].ToString();
                   this.format = myrow["format"].ToString();
                   // Keeps the raw format, because format later gets the runtime appended.
                   this.formatonly = myrow["format"].ToString();
                   // SettingsFile.LoadImage falls back to a Cover.jpg in the folder named in the
                   // registry when the path does not exist or loading throws.
                   this.frontcover = SettingsFile.LoadImage(myrow["coverfront"].ToString());
                   this.backcover = SettingsFile.LoadImage(myrow["coverback"].ToString());
                   this.backdrop = myrow["backdrop"].ToString();
                   this.seenit = myrow["seenit"].ToString();
                   this.location = myrow["location"].ToString();

                   string storagedevice = myrow["storagedevice"].ToString();
                   string storageslot = myrow["storageslot"].ToString();

                   // With device "Shelf" and slot "4" the result is "Shelf #4". An empty slot
                   // leaves just the device name.
                   if(storageslot.Length > 0)
                   {
                       this.storage = storagedevice + " #" + storageslot;
                   }

                   else
                   {
                       this.storage = storagedevice;
                   }

                   // These patterns remove each link with its text, from "<A" or "<a" to the next
                   // "</A>" or "</a>" on a line. For example, "See <a href=x>here</a> now" becomes
                   // "See  now".
                   plot = Regex.Replace(plot, @"<A.*?</A>", "");
                   plot = Regex.Replace(plot, @"<a.*?</a>", "");
                   // Removes every tag left after the links are gone. The (.|\n) alternative lets
                   // a tag that spans lines match, because . alone does not match a newline. For
                   // example, "<b>Great</b> film" becomes "Great film".
                   plot = Regex.Replace(plot, @"<(.|\n)*?>", "");
      
                   // The length is measured after the markup is stripped, so a plot made only of
                   // tags counts as empty.
                   this.plotcount = plot.Length;
                   if(plotcount < 1)
                   {
                       // The placeholder's count is set to 1, not to the placeholder's length.
                       this.plot = "No Summary";
                       this.plotcount = 1;
                   }

                   try
                   {
                       // With format "DVD" and runtime "120" the result is "DVD (120)". An empty
                       // runtime still leaves " ()".
                       this.format = this.format + " (" + this.runtime + ")";
                   }

                   catch (Exception)
                   {
                       this.format = "";
                   }


                   // With studio "Acme" and year "1999" the result is "Acme (1999)". The two
                   // checks below then adjust it in order. An empty year clears the whole value,
                   // even when a studio is present. An empty studio leaves just the year, or an
                   // empty string if both are empty.
                   this.year = this.studio + " (" + this.yearonly + ")";

                   if(this.yearonly == "")
                   {
                       this.year = "";
                   }

                   if(this.studio == "")
                   {
                       this.year = this.yearonly;
                   }

                   // The background is reset to TempBackground for each row first, so a movie
                   // without a backdrop does not keep the previous movie's image.
                   MovieCollector_MCE.Properties.Settings.Default.Background = MovieCollector_MCE.Properties.Settings.Default.TempBackground;

                   if (backdrop != "")
                   {
                       MovieCollector_MCE.Properties.Settings.Default.Background = "file://" + backdrop;
                   }

                }

        }
       


        /// <summary>
        /// Item Index
        /// </summary>
        public string Index
        {
            get
            {
                // The stored index is returned with a "#" prefix, so "12" reads as "#12". The
                // setter stores the value without the prefix.
                return "#" + index;
            }
            set
            {
                index = value;
            }
        }

        /// <summary>
        /// Item ID
        /// </summary>
        public string Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }
        /// <summary>
        /// Item Title
        /// </summary>
        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                title = value;
            }
        }
        /// <summary>
        /// Item Sort Title
        /// </summary>
        public string TitleSort
        {
            get
            {
                return titlesort;
            }
            set
            {
                titlesort = value;
            }
        }

        /// <summary>
        /// Item Storyline
        /// </summary>
        public string Plot
        {
            get
            {
                return plot;
            }
            set
            {
                plot = value;
            }
        }

        /// <summary>
        /// Item Storyline Length
        /// </summary>
        public int PlotCount
        {
            // For the "No Summary" placeholder this is 1. Otherwise it is the length of the plot
            // after tag stripping.
            get
            {
                return plotcount;
            }
            set
            {
                plotcount = value;
            }
        }

        /// <summary>
        /// Item Studio and Release Year
        /// </summary>
        public string Year
        {
            // Holds the combined studio/year text built in the constructor, not the bare year.
            // YearOnly has the bare year.
            get
            {
                return year;
            }
            set
            {
                year = value;
            }
        }

        /// <summary>
        /// Item Release Year
        /// </summary>
        public string YearOnly
        {
            get
            {
                return yearonly;
            }
            set
            {
                yearonly = value;
            }
        }

        /// <summary>
        /// Item Studio
        /// </summary>
        public string Studio
        {
            get
            {
                return studio;
            }
            set
            {
                studio = value;
            }
        }

        /// <summary>
        /// Item Runtime
        /// </summary>
        public string Runtime
        {
            get
            {
                return runtime;
            }
            set
            {
                runtime = value;
            }
        }

        /// <summary>
        /// Item Rating
        /// </summary>
        public string Rating
        {
            get
            {
                return rating;
            }
            set
            {
                rating = value;
            }
        }

        /// <summary>
        /// Item Format
        /// </summary>
        public string Format
        {
            // Returns the format with the runtime in parentheses, as built in the constructor.
            get
            {
                return format;
            }
            set
            {
                format = value;
            }
        }

        /// <summary>
        /// Item Format
        /// </summary>
        public string FormatOnly
        {
            // Returns the format column exactly as read, without the runtime.
            get
            {
                return formatonly;
            }
            set
            {
                formatonly = value;
            }
        }

        /// <summary>
        /// Item Front Cover
        /// </summary>
        public Image FrontCover
        {
            get
            {
                return frontcover;
            }
            set
            {
                frontcover = value;
            }
        }

        /// <summary>
        /// Item Back Cover
        /// </summary>
        public Image BackCover
        {
            get
            {
                return backcover;
            }
            set
            {
                backcover = value;
            }
        }

        /// <summary>
        /// Item Backdrop
        /// </summary>
        public string BackDrop
        {
            get
            {
                return backdrop;

            }
            set
            {
                backdrop = value;
            }
        }
        /// <summary>
        /// Item Link Count
        /// </summary>
        public int LinkCount
        {
            get
            {
                return linkcount;

            }
            set
            {
                linkcount = value;
            }
        }

        /// <summary>
        /// Seen It
        /// </summary>
        public string SeenIt
        {
            get
            {
                // The prefix is added on every read, so a stored value of "Yes" reads as "Seen It:
                // Yes".
                return "Seen It: " + seenit;
            }
            set
            {
                seenit = value;
            }
        }

        /// <summary>
        /// Movie Location
        /// </summary>
        public string Location
        {
            get
            {
                return location;
            }
            set
            {
                location = value;
            }
        }

        /// <summary>
        /// Storage Location
        /// </summary>
        public string Storage
        {
            get
            {
                // Holds the device name, with " #" and the slot appended when a slot exists.
                return storage;
            }
            set
            {
                storage = value;
            }
        }

       
    }
}
