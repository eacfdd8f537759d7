/*
 * Builds the movie list shown in the UI. It reads the letter and sort order from the saved
 * settings, turns them into a DataTable.Select filter and sort on StartPage.DataTable_MC, and
 * wraps each matching row in a MetaData item. The constructor, Sort and Update run the same steps,
 * so Sort or Update rebuild the same VirtualList from the current settings. Cover images are
 * loaded later, one item at a time, through GetImages. The static fields are shared by every
 * Filter instance.
 */
using Microsoft.MediaCenter.UI;
using MovieCollector_MCE.Properties;
using System;
using System.Linq;
using System.Data;

namespace MovieCollector_MCE
{
    public class Filter : ModelItem
    {
        //Variables
        public static string SortOrder;
        /// <summary>
        /// Sort expression passed to Select. If the saved order is not TITLE, YEAR or CUSTOM, it
        /// keeps the value set by the last run, which is null if no run has matched.
        /// </summary>
        public static string SortData;
        /// <summary>
        /// Letter used in the filter, after "#" has been rewritten to "0-9".
        /// </summary>
        public static string GetLetter;

        /// <summary>
        /// Returns the list object that Sort and Update clear and refill, so code bound to it sees
        /// the new items without reading this property again.
        /// </summary>
        public VirtualList MovieItems
        {
            get { return _items; }
        }

        //Sort the Data
        public void Sort()
            {
            
                //Get settings from MCML
                GetLetter = Settings.Default.Letter;
                SortOrder = Settings.Default.Order;

                //Clear all MetaData
                _items.Clear();

                SortOrder = Settings.Default.Order;
                
                // For example, YEAR gives "year DESC", newest first. CUSTOM gives an empty sort,
                // which leaves rows in the table's own order.
                if (SortOrder == "TITLE")
                {
                    SortData = "titlesort ASC";
                }
                if (SortOrder == "YEAR")
                {
                    SortData = "year DESC";
                }
                    if (SortOrder == "CUSTOM")
                {
                    SortData = "";
                }

                

                    // if letter = #, search for 0-9
                    if (GetLetter == "#")
                {
                    // The filter then compares titlefirstletter with the literal text 0-9, so
                    // titles starting with a digit match only if that column holds exactly that
                    // value.
                    GetLetter = "0-9";
                }

                //Set filter data.
                string filter = string.Format("titlefirstletter = '{0}'", (GetLetter ?? string.Empty).Replace("'", "''"));

                //Filter
                DataRow[] foundRows = StartPage.DataTable_MC.Select(filter, SortData);

                //if foundrows = 0, tell user and show all movies
                if (foundRows.Length == 0)
                {
                    // A null filter returns every row, still ordered by SortData, so the list is
                    // never left empty while the table has rows.
                    foundRows = StartPage.DataTable_MC.Select(null, SortData);

                    string caption = "NO MOVIES STARTING WITH " + GetLetter;
                    string text = "Please press OK and try another letter";
                    // The caption shows the letter after the "#" rewrite, e.g. "NO MOVIES STARTING
                    // WITH 0-9".
                    Application.Current.DialogTest(text, caption);                

                }

               foreach (DataRow r in foundRows)
                {
                MetaData m = new MetaData(r);
                _items.Add(m);
                }

                // The handler is set after the list is filled, and each run assigns a fresh
                // delegate to GetImages.
                _items.EnableSlowDataRequests = true;
               _items.RequestSlowDataHandler = new RequestSlowDataHandler(GetImages);

            }

        

        //Update the filter - do the same process.
         public void Update()
            {
            
                //Get settings from MCML
                GetLetter = Settings.Default.Letter;
                SortOrder = Settings.Default.Order;

                //Clear all MetaData
                _items.Clear();

                SortOrder = Settings.Default.Order;
                
                if (SortOrder == "TITLE")
                {
                    SortData = "titlesort ASC";
                }
                if (SortOrder == "YEAR")
                {
                    SortData = "year DESC";
                }
                    if (SortOrder == "CUSTOM")
                {
                    SortData = "";
                }

                

                    // if letter = #, search for 0-9
                    if (GetLetter == "#")
                {
                    GetLetter = "0-9";
                }

                //Set filter data.
                string filter = string.Format("titlefirstletter = '{0}'", (GetLetter ?? string.Empty).Replace("'", "''"));

                //Filter
                DataRow[] foundRows = StartPage.DataTable_MC.Select(filter, SortData);

                //if foundrows = 0, tell user and show all movies
                if (foundRows.Length == 0)
                {
                    foundRows = StartPage.DataTable_MC.Select(null, SortData);

                    string caption = "NO MOVIES STARTING WITH " + GetLetter;
                    string text = "Please press OK and try another letter";
                    Application.Current.DialogTest(text, caption);                

                }

               foreach (DataRow r in foundRows)
                {
                MetaData m = new MetaData(r);
                _items.Add(m);
                }

                _items.EnableSlowDataRequests = true;
               _items.RequestSlowDataHandler = new RequestSlowDataHandler(GetImages);

            }

        /// <summary>
        /// The constructor assigns a new VirtualList to this field. After that, Sort and Update
        /// only Clear and refill it.
        /// </summary>
        VirtualList _items = new VirtualList();

        /// <summary>
        /// Runs the same filter and fill as Sort, so a new Filter already holds items for the saved
        /// letter and order. It may also show the no-match dialog during construction.
        /// </summary>
        public Filter()
        {
            GetLetter = Settings.Default.Letter;
            SortOrder = Settings.Default.Order;
            _items = new VirtualList();
            SortOrder = Settings.Default.Order;
            if (SortOrder == "TITLE")
            {
                SortData = "titlesort ASC";
            }
            if (SortOrder == "YEAR")
            {
                SortData = "year DESC";
            }
            if (SortOrder == "CUSTOM")
            {
                SortData = "";
            }



            // if letter = #, search for 0-9
            if (GetLetter == "#")
            {
                GetLetter = "0-9";
            }

            //Set filter data.
            string filter = string.Format("titlefirstletter = '{0}'", (GetLetter ?? string.Empty).Replace("'", "''"));

            //Filter
            DataRow[] foundRows = StartPage.DataTable_MC.Select(filter, SortData);

            //if foundrows = 0, tell user and show all movies
            if (foundRows.Length == 0)
            {
                foundRows = StartPage.DataTable_MC.Select(null, SortData);

                string caption = "NO MOVIES STARTING WITH " + GetLetter;
                string text = "Please press OK and try another letter";
                Application.Current.DialogTest(text, caption);

            }

            foreach (DataRow r in foundRows)
            {
                MetaData m = new MetaData(r);
                _items.Add(m);
            }

            _items.EnableSlowDataRequests = true;
            _items.RequestSlowDataHandler = new RequestSlowDataHandler(GetImages);

        }

        /// <summary>
        /// The list calls this with the index of an item whose slow data is needed. The cast to
        /// MetaData works because only MetaData objects are added to the list.
        /// </summary>
        private void GetImages(VirtualList list, int index)
        {
            MetaData data = (MetaData)list[index];
            //get picture from cache folder
            data.Covers = SettingsFile.LoadImage(data.Picture);

        }
    }
}
