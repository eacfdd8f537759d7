using Microsoft.MediaCenter.UI;
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;

namespace MovieCollector_MCE
{
    /// <summary>
    /// This class represents the movies of the selected genre.
    /// </summary>
    public class Genres : ModelItem
    {
        #region Private data

        private VirtualList _items = new VirtualList();

        #endregion

        #region Public properties

        /// <summary>
        /// The internally stored list. A VirtualList supports UI virtualization,
        /// so images are only requested for the items in view.
        /// </summary>
        public VirtualList MovieItems
        {
            get
            {
                return _items;
            }
        }

        public static string SortOrder;
        public static string SortData;
        public static string Genre;

        #endregion

        /// <summary>
        /// Reloads the movies of the selected genre in the chosen sort order.
        /// </summary>
        public void Sort()
        {
            // Genre and order are re-read on every call, so a sort uses the latest saved choices
            // rather than those from construction.
            Genre = MovieCollector_MCE.Properties.Settings.Default.Genre;
            SortOrder = MovieCollector_MCE.Properties.Settings.Default.Order;

            // The list is cleared before refilling; otherwise each Sort call would append
            // duplicates.
            _items.Clear();

            //If sorting by title do this
            if (SortOrder == "TITLE")
            {

                // Single quotes are doubled to escape them inside a DataTable filter literal. A
                // null Genre throws here.
                string filter = string.Format("genre = '{0}'", Genre.Replace("'", "''"));

                // This joins genre rows to movie rows on "id". A film appears once for each
                // matching genre row, and genre rows with no movie row are dropped.
                IEnumerable<DataRow> genres = StartPage.DataTable_Genres.Select(filter)
                    .AsEnumerable()
                    .Join(StartPage.DataTable_MC.AsEnumerable(),
                    genre => genre.Field<string>("id"),
                    details => details.Field<string>("id"),
                    (genre, details) => new { genre, details })
                    .OrderBy(c => c.details.Field<string>("title"))
                    .Select(c => c.details);
                // then fills the list
                foreach (DataRow row in genres)
                {
                    MetaData item = new MetaData(row);
                    _items.Add(item);
                }

                // Slow data requests let covers load only when GetImages is asked for an item,
                // instead of all at once.
                _items.EnableSlowDataRequests = true;
                _items.RequestSlowDataHandler = GetImages;
            }

            //If sorting by year do this
            if (SortOrder == "YEAR")
            {

                string filter = string.Format("genre = '{0}'", Genre.Replace("'", "''"));

                // Year is compared as a string in descending order, so "2008" comes before "1999"
                // and an empty year sorts last.
                IEnumerable<DataRow> genres = StartPage.DataTable_Genres.Select(filter)
                    .AsEnumerable()
                    .Join(StartPage.DataTable_MC.AsEnumerable(),
                    genre => genre.Field<string>("id"),
                    details => details.Field<string>("id"),
                    (genre, details) => new { genre, details })
                    .OrderByDescending(c => c.details.Field<string>("year"))
                    .Select(c => c.details);
                // then fills the list
                foreach (DataRow row in genres)
                {
                    MetaData item = new MetaData(row);
                    _items.Add(item);
                }

                _items.EnableSlowDataRequests = true;
                _items.RequestSlowDataHandler = GetImages;

            }

            //If sorting by Custom do this
            if (SortOrder == "CUSTOM")
            {
                string filter = string.Format("genre = '{0}'", Genre.Replace("'", "''"));

                // CUSTOM applies no ordering, so films keep the order of the genre table's rows.
                IEnumerable<DataRow> genres = StartPage.DataTable_Genres.Select(filter)
                    .AsEnumerable()
                    .Join(StartPage.DataTable_MC.AsEnumerable(),
                    genre => genre.Field<string>("id"),
                   details => details.Field<string>("id"),
                   (genre, details) => details);

                // then fills the list
                foreach (DataRow row in genres)
                {
                    MetaData item = new MetaData(row);
                    _items.Add(item);
                }

                _items.EnableSlowDataRequests = true;
                _items.RequestSlowDataHandler = GetImages;
            }
        }

        /// <summary>
        /// Constructor: This constructor will create the internal VirtualList and
        /// populate it with data and enabling slow data requests.
        /// </summary>
        public Genres()
        {
            // Any order value other than TITLE, YEAR or CUSTOM leaves the list empty, and no image
            // handler is attached.
            Genre = MovieCollector_MCE.Properties.Settings.Default.Genre;
            SortOrder = MovieCollector_MCE.Properties.Settings.Default.Order;

            _items = new VirtualList();

            //If sorting by title do this
            if (SortOrder == "TITLE")
            {

                string filter = string.Format("genre = '{0}'", Genre.Replace("'", "''"));

                IEnumerable<DataRow> genres = StartPage.DataTable_Genres.Select(filter)
                    .AsEnumerable()
                    .Join(StartPage.DataTable_MC.AsEnumerable(),
                    genre => genre.Field<string>("id"),
                    details => details.Field<string>("id"),
                    (genre, details) => new { genre, details })
                    .OrderBy(c => c.details.Field<string>("title"))
                    .Select(c => c.details);
                // then fills the list
                foreach (DataRow row in genres)
                {
                    MetaData item = new MetaData(row);
                    _items.Add(item);
                }

                _items.EnableSlowDataRequests = true;
                _items.RequestSlowDataHandler = GetImages;
            }

            //If sorting by year do this
            if (SortOrder == "YEAR")
            {

                string filter = string.Format("genre = '{0}'", Genre.Replace("'", "''"));

                IEnumerable<DataRow> genres = StartPage.DataTable_Genres.Select(filter)
                    .AsEnumerable()
                    .Join(StartPage.DataTable_MC.AsEnumerable(),
                    genre => genre.Field<string>("id"),
                    details => details.Field<string>("id"),
                    (genre, details) => new { genre, details })
                    .OrderByDescending(c => c.details.Field<string>("year"))
                    .Select(c => c.details);
                // then fills the list
                foreach (DataRow row in genres)
                {
                    MetaData item = new MetaData(row);
                    _items.Add(item);
                }

                _items.EnableSlowDataRequests = true;
                _items.RequestSlowDataHandler = GetImages;

            }

            //If sorting by Custom do this
            if (SortOrder == "CUSTOM")
            {
                string filter = string.Format("genre = '{0}'", Genre.Replace("'", "''"));

                IEnumerable<DataRow> genres = StartPage.DataTable_Genres.Select(filter)
                    .AsEnumerable()
                    .Join(StartPage.DataTable_MC.AsEnumerable(),
                    genre => genre.Field<string>("id"),
                   details => details.Field<string>("id"),
                   (genre, details) => details);

                // then fills the list
                foreach (DataRow row in genres)
                {
                    MetaData item = new MetaData(row);
                    _items.Add(item);
                }

                _items.EnableSlowDataRequests = true;
                _items.RequestSlowDataHandler = GetImages;
            }
        }
        /// <summary>
        /// This will load the cover image for the item at the given index within the list.
        /// </summary>
        private void GetImages(VirtualList list, int index)
        {
            // The cast assumes every item in the list is a MetaData, which holds because only
            // MetaData objects are added.
            MetaData data = (MetaData)list[index];
            data.Covers = SettingsFile.LoadImage(data.Picture);
        }
    }
}
