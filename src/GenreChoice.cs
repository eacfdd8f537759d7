/*
 * Builds a selectable list of genres from the shared genre table, one entry per distinct genre
 * with the count of its rows, and falls back to a single placeholder entry when the table yields
 * no genres.
 */
using System;
using System.Data;
using Microsoft.MediaCenter.UI;
using Microsoft.MediaCenter.Hosting;
using Microsoft.MediaCenter;
using Microsoft.Win32;
using System.Data.SqlClient;
using System.Linq;
using System.Xml.Serialization;

namespace MovieCollector_MCE
{
    public class GenreChoice : Choice
    {
        public GenreChoice()
        {
            ArrayListDataSet options = new ArrayListDataSet();

            // Rows are grouped on the genre column and sorted by genre text, so three rows with
            // genre Drama give one entry whose Total reads "3 movies".
            var groups =
                (from row in StartPage.DataTable_Genres.AsEnumerable()
                group row by row.Field<string>("genre") into grp
                orderby grp.Key
                select new { Genre = grp.Key, Total = grp.Count() });

            foreach (var group in groups)
            {
                PropertySet movie = new PropertySet();
                movie.Entries["Genre"] = group.Genre;
                movie.Entries["Total"] = group.Total + " movies";
                options.Add(movie);
            }

            if (options.Count == 0)
            {
                PropertySet movie = new PropertySet();
                movie.Entries["Genre"] = "No Genres";
                movie.Entries["Total"] = "";
                options.Add(movie);
            }
            Options = options;
        }
    }
}
