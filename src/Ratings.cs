/*
 * Holds the movies whose MPAA rating matches the saved Rating setting, ordered by the saved Order
 * setting, in a virtual list whose cover images load only when the list requests an item's slow
 * data. The constructor fills the list once and Sort clears and refills it. Both read the settings
 * into static fields that every instance shares.
 */
using Microsoft.MediaCenter.UI;
using System;
using System.Data;

namespace MovieCollector_MCE
{
    public class Ratings : ModelItem
    {
        public static string SortOrder;
        public static string SortData;
        public static string Rating;

        private VirtualList _items = new VirtualList();
        public VirtualList MovieItems {
            get
            {
                return _items;
            }
        }

        public void Sort()
        {
            _items.Clear();

            SortOrder = Properties.Settings.Default.Order;
            if (SortOrder == "TITLE")
            {
                SortData = "title ASC";
            }
            if (SortOrder == "YEAR")
            {
                SortData = "year DESC";
            }
            if (SortOrder == "CUSTOM")
            {
                SortData = "";
            }

            // Single quotes in the rating are doubled so the DataTable filter stays a valid string
            // literal; a rating of PG'13 gives mpaarating = 'PG''13'.
            string query = string.Format("mpaarating = '{0}'", Rating.Replace("'", "''"));
            DataRow[] foundRows;
            // An empty sort string, as set for CUSTOM, leaves the matching rows in the table's own
            // order.
            foundRows = StartPage.DataTable_MC.Select(query, SortData);

            foreach (DataRow matches in foundRows)
            {
                MetaData movie = new MetaData(matches);
                _items.Add(movie);
            }

            _items.EnableSlowDataRequests = true;
            _items.RequestSlowDataHandler = new RequestSlowDataHandler(GetImages);
        }

        public Ratings()
        {
            _items = new VirtualList();

            Rating = Properties.Settings.Default.Rating;

            SortOrder = Properties.Settings.Default.Order;
            if (SortOrder == "TITLE")
            {
                SortData = "title ASC";
            }
            if (SortOrder == "YEAR")
            {
                SortData = "year DESC";
            }
            if (SortOrder == "CUSTOM")
            {
                SortData = "";
            }

            string query = string.Format("mpaarating = '{0}'", Rating.Replace("'", "''"));
            DataRow[] foundRows;
            foundRows = StartPage.DataTable_MC.Select(query, SortData);

            foreach (DataRow matches in foundRows)
            {
                MetaData movie = new MetaData(matches);
                _items.Add(movie);
            }

            _items.EnableSlowDataRequests = true;
            _items.RequestSlowDataHandler = new RequestSlowDataHandler(GetImages);
        }

        /// <summary>
        /// The virtual list calls this for one index when that item's slow data is requested;
        /// setting Covers fires the change that lets the bound view show the loaded image.
        /// </summary>
        private void GetImages(VirtualList list, int index)
        {
            MetaData movie = (MetaData)list[index];

            movie.Covers = SettingsFile.LoadImage(movie.Picture);
        }
    }
}
