using Microsoft.MediaCenter.UI;
using System;
using System.Data;


namespace MovieCollector_MCE
{
    /// <summary>
    /// This class represents the movies filtered by their seen-it status.
    /// </summary>
    public class SeenIts : ModelItem
    {
        #region Private data

        public static string SortOrder;
        public static string SortData;
        public static string SeenIt;

        private VirtualList _items = new VirtualList();

        #endregion

        #region Public properties

        /// <summary>
        /// The internally stored list.
        /// </summary>
        public VirtualList MovieItems
        {
            get
            {
                return _items;
            }
        }

        #endregion

        /// <summary>
        /// Reloads the movies with the selected seen-it status in the chosen sort order.
        /// </summary>
        public void Sort()
        {
            // The list is cleared before refilling; otherwise repeated sorts would append
            // duplicates.
            _items.Clear();

            SortOrder = MovieCollector_MCE.Properties.Settings.Default.Order;

            // These are DataTable sort expressions. An order value not listed here keeps the
            // previous SortData, which is static and shared across instances.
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


            // SeenIt is set only in the constructor, so Sort filters by the status from
            // construction time even if the setting has since changed.
            string filter = string.Format("seenit = '{0}'", SeenIt.Replace("'", "''"));
            // An empty sort expression keeps the table's row order.
            DataRow[] result = StartPage.DataTable_MC.Select(filter, SortData);
            foreach (DataRow myrow in result)
            {
                MetaData film = new MetaData(myrow);
                _items.Add(film);
            }

            _items.EnableSlowDataRequests = true;

            // This is needed to hook the RequestSlowDataHandler up to the function 
            // that will be called to get the images for movies.
            _items.RequestSlowDataHandler = GetImages;

        }

        /// <summary>
        /// Constructor: This constructor will create the internal VirtualList and
        /// populate it with data and enabling slow data requests.
        /// </summary>
        public SeenIts()
        {
            _items = new VirtualList();

            SeenIt = MovieCollector_MCE.Properties.Settings.Default.SeenIt;

            SortOrder = MovieCollector_MCE.Properties.Settings.Default.Order;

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


            string filter = string.Format("seenit = '{0}'", SeenIt.Replace("'", "''"));
            DataRow[] result = StartPage.DataTable_MC.Select(filter, SortData);
            foreach (DataRow myrow in result)
            {
                MetaData film = new MetaData(myrow);
                _items.Add(film);
            }
            
            _items.EnableSlowDataRequests = true;

            // This is needed to hook the RequestSlowDataHandler up to the function 
            // that will be called to get the images for movies.
            _items.RequestSlowDataHandler = GetImages;           
        }

        /// <summary>
        /// The cast assumes every list item is a MetaData, which holds because only MetaData
        /// objects are added.
        /// </summary>
        private void GetImages(VirtualList list, int index)
        {
            MetaData data = (MetaData)list[index];
            data.Covers = SettingsFile.LoadImage(data.Picture);
        }


    }
}
