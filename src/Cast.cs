/*
 * Builds the cast choice list for the movie whose id is held in the MovieIndex setting, selecting
 * its rows from the static cast table that StartPage fills. Each row becomes a PropertySet with
 * Actor and MyCast entries, and the set becomes Options. Any exception, including the one thrown
 * while that table is still null, leaves a single entry whose MyCast is "No Overview".
 */
using System;
using System.Linq;
using Microsoft.MediaCenter.UI;
using Microsoft.MediaCenter;
using System.Data;

namespace MovieCollector_MCE
{
    public class Cast : Choice
    {
        /// <summary>
        /// Overwritten for each row, so after construction these hold the last matching row's
        /// values, or stay null when no row matched.
        /// </summary>
        public string actor;
        public string character;
        private ArrayListDataSet al = new ArrayListDataSet();
        
        public Cast()
        {

            try
            {


                string movieind = MovieCollector_MCE.Properties.Settings.Default.MovieIndex;
                string criteria = String.Format("id = '{0}'", movieind);
                DataRow[] drows = StartPage.DataTable_Cast.Select(criteria);
                foreach(DataRow dr in drows)
                {
                    actor = dr["person"].ToString();
                    character = dr["character"].ToString();
                    string mycast = actor + " - " + character;
                    // Label rules, with a DBNull field counting as empty: both names give "A - B",
                    // an empty actor gives the character, an empty character gives the actor, and
                    // both empty give an empty label.
                    if (actor == "")
                    {
                        mycast = character;
                    }
                    if (character == "")
                    {
                        mycast = actor;
                    }

                    PropertySet p = new PropertySet();
                    p.Entries.Add("Actor", actor);
                    p.Entries.Add("MyCast", mycast);
                    al.Add(p);
                }
                this.Options = al;
               


            }
            catch (Exception excast)
            {
                PropertySet p = new PropertySet();
                p.Entries.Add("MyCast", "No Overview");
                al.Add(p);
                this.Options = al;
            }
        }
    }
}
