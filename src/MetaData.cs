/*
 * Copies one movie row's columns into strings for display, strips markup from the plot and merges
 * studio and year into one caption line, while inheriting a bindable cover image from MovieCovers.
 */
using System;
using System.Data;

namespace MovieCollector_MCE
{
    public class MetaData : MovieCovers
    {
        string id;
        string title;
        string titlesort;
        string plot;
        string year;
        string yearonly;
        string studio;
        string picture;

        public MetaData(DataRow mc)
        {
            // Each column is read with ToString, so a DBNull value becomes an empty string, which
            // the year and studio checks below rely on.
            id = mc["id"].ToString();
            title = mc["title"].ToString();
            titlesort = mc["titlesort"].ToString();
            plot = mc["plot"].ToString();
            year = mc["year"].ToString();
            yearonly = mc["year"].ToString();
            studio = mc["studio"].ToString();
            picture = mc["coverfront"].ToString();

            try
            {
                // The first two passes drop whole anchor elements, including their link text, in
                // upper or lower case; the third removes any tag left, keeping only the text
                // between tags.
                plot = System.Text.RegularExpressions.Regex.Replace(plot, @"<A.*?</A>", "");
                plot = System.Text.RegularExpressions.Regex.Replace(plot, @"<a.*?</a>", "");
                plot = System.Text.RegularExpressions.Regex.Replace(plot, @"<(.|\n)*?>", string.Empty);
            }
            catch (Exception)
            {
                plot = "No Summary";
            }

            // Year becomes the caption shown with the title: studio Acme and year 1999 give "Acme
            // (1999)", an empty year gives an empty caption even when a studio is set, and an
            // empty studio with year 1999 gives "1999".
            year = studio + " (" + yearonly + ")";
            if (yearonly == "")
            {
                year = "";
            }
            if (studio == "")
            {
                year = yearonly;
            }
        }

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

        public string Year
        {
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
        /// Holds the raw year column, unlike Year, which carries the combined studio caption.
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

        public string Picture
        {
            get
            {
                return picture;
            }
            set
            {
                picture = value;
            }
        }
    }
}
