/*
 * Builds the options for a choice from the movie table, one entry per distinct seenit value in
 * ascending key order, each carrying that value and a count text such as "3 movies".
 */
using Microsoft.MediaCenter.UI;
using System.Data;
using System.Linq;
using System;

namespace MovieCollector_MCE
{
    public class SeenItChoice : Choice
    {
        public SeenItChoice()
            : base()
        {
            ArrayListDataSet choiceSet = new ArrayListDataSet();

            // Rows with a null seenit value form their own group, which sorts first under the
            // default string ordering.
            var seenit = from row in StartPage.DataTable_MC.AsEnumerable()
                         group row by row.Field<string>("seenit")
                             into grp
                             orderby grp.Key
                             select new
                                        {
                                            SeenIt = grp.Key,
                                            Total = grp.Count()
                                        };


            foreach (var q in seenit)
            {
                var prop = new Microsoft.MediaCenter.UI.PropertySet();
                prop.Entries.Add("SeenIt", q.SeenIt);
                prop.Entries.Add("Total", q.Total + " movies");
                
                choiceSet.Add(prop);
            }
            // An empty movie table yields no groups, so a single "No Data" entry with a blank
            // Total is added and the choice always has an option.
            if (choiceSet.Count == 0)
            {
                var prop = new Microsoft.MediaCenter.UI.PropertySet();
                prop.Entries.Add("SeenIt", "No Data");
                prop.Entries.Add("Total", "");
                
                choiceSet.Add(prop);
            }
            Options = choiceSet;
        }

    }
}
