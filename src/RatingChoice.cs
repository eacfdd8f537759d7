/*
 * Builds the rating choice list from the static movie table StartPage fills: one PropertySet per
 * distinct mpaarating value, in key order, with the rating and a Total such as "12 movies",
 * assigned to Options.
 */
using System;
using System.Data;
using System.Linq;
using Microsoft.MediaCenter.UI;

namespace MovieCollector_MCE
{
    public class RatingChoice : Choice
    {
        public RatingChoice()
        {
            // Field<string> turns a DBNull rating into null, so unrated rows form their own group,
            // which sorts ahead of every text key.
            var query = from row in StartPage.DataTable_MC.AsEnumerable()
                        group row by row.Field<string>("mpaarating") into grp
                        orderby grp.Key
                        select new
                        {
                            Rating = grp.Key,
                            Total = grp.Count()
                        };
            ArrayListDataSet catview = new ArrayListDataSet();
            foreach (var data in query)
            {
                PropertySet p = new PropertySet();
                p.Entries.Add("Rating", data.Rating);
                p.Entries.Add("Total", data.Total + " movies");
                catview.Add(p);
            }
            // An empty movie table gives one "No Ratings" entry with an empty Total, so the list
            // is never empty.
            if(catview.Count == 0)
            {
                PropertySet p = new PropertySet();
                p.Entries.Add("Rating", "No Ratings");
                p.Entries.Add("Total", "");
                catview.Add(p);
            }
            this.Options = catview;
        }
    }
}
