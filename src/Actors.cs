/*
 * Builds the list of movies for the actor stored in settings, ordered by the stored sort order, as
 * a virtual list whose cover images are loaded separately. The constructor and Sort both read the
 * actor and order from settings into static fields. They then filter the cast table for that
 * person, join those rows to the movie table by id, and wrap each movie row in a MetaData item.
 * Covers are filled in later through GetImages, which the list calls per index once slow data
 * requests are enabled.
 */
using Microsoft.MediaCenter.UI;
using System.Data;
using System.Linq;
using System;
namespace MovieCollector_MCE
{
    public class Actors : ModelItem
    {
        /// <summary>
        /// Sort empties this same list instead of replacing it, so anything bound to MovieItems
        /// keeps seeing the current instance.
        /// </summary>
        private VirtualList _items = new VirtualList();

        public VirtualList MovieItems
        {
            get
            {
                return _items;
            }
        }
        /// <summary>
        /// These fields are static, so the actor and order are shared by every instance and are
        /// overwritten on each constructor call or Sort.
        /// </summary>
        public static string SortOrder;
        public static string SortData;
        public static string Actor;

        /// <summary>
        /// Rebuilds the list in place from the current settings; an order other than TITLE, YEAR or
        /// CUSTOM leaves it empty after the Clear.
        /// </summary>
        public void Sort()
        {
            Actor = MovieCollector_MCE.Properties.Settings.Default.Actor;
            SortOrder = MovieCollector_MCE.Properties.Settings.Default.Order;
            _items.Clear();
            if (SortOrder == "TITLE")
            {
                // Doubles single quotes so the name survives the filter expression, for example
                // O'Brien becomes person = 'O''Brien'; Actor must not be null here.
                string Search = String.Format("person = '{0}'", Actor.Replace("'", "''"));
                // This is an inner join: only cast rows whose id matches a movie row produce
                // items, and a movie matched by two cast rows for this person appears twice.
                var query = from cast in StartPage.DataTable_Cast.Select(Search).AsEnumerable()
                            join details in StartPage.DataTable_MC.AsEnumerable() on cast.Field<string>("id") equals details.Field<string>("id")
                            orderby details.Field<string>("title")
                            select details;

                foreach (System.Data.DataRow movie in query)
                {
                    MetaData item = new MetaData(movie);
                    _items.Add(item);
                }
                // Enables per-index slow data requests, routed to GetImages, so covers are loaded
                // apart from building the list.
                _items.EnableSlowDataRequests = true;
                _items.RequestSlowDataHandler = new RequestSlowDataHandler(GetImages);
            }
            if (SortOrder == "YEAR")
            {
                string Search = String.Format("person = '{0}'", Actor.Replace("'", "''"));
                // Years are compared as strings, so descending order puts four-digit values in the
                // expected order, for example 2010 before 1999.
                var query = from cast in StartPage.DataTable_Cast.Select(Search).AsEnumerable()
                            join details in StartPage.DataTable_MC.AsEnumerable() on cast.Field<string>("id") equals details.Field<string>("id")
                            orderby details.Field<string>("year") descending
                            select details;

                foreach (System.Data.DataRow movie in query)
                {
                    MetaData item = new MetaData(movie);
                    _items.Add(item);
                }
                _items.EnableSlowDataRequests = true;
                _items.RequestSlowDataHandler = new RequestSlowDataHandler(GetImages);
            }
            if (SortOrder == "CUSTOM")
            {
                string Search = String.Format("person = '{0}'", Actor.Replace("'", "''"));
                // There is no orderby here, so items follow the order of the cast rows returned by
                // Select.
                var query = from cast in StartPage.DataTable_Cast.Select(Search).AsEnumerable()
                            join details in StartPage.DataTable_MC.AsEnumerable() on cast.Field<string>("id") equals details.Field<string>("id")
                            select details;

                foreach (System.Data.DataRow movie in query)
                {
                    MetaData item = new MetaData(movie);
                    _items.Add(item);
                }
                _items.EnableSlowDataRequests = true;
                _items.RequestSlowDataHandler = new RequestSlowDataHandler(GetImages);
            }
        }

        public Actors()
        {

            Actor = MovieCollector_MCE.Properties.Settings.Default.Actor;
            SortOrder = MovieCollector_MCE.Properties.Settings.Default.Order;
            // Replaces the list made by the field initializer; unlike Sort, which clears the
            // existing list, the constructor starts from a fresh instance.
            _items = new VirtualList();
            if (SortOrder == "TITLE")
            {
                string Search = String.Format("person = '{0}'", Actor.Replace("'", "''"));
                var query = from cast in StartPage.DataTable_Cast.Select(Search).AsEnumerable()
                            join details in StartPage.DataTable_MC.AsEnumerable() on cast.Field<string>("id") equals details.Field<string>("id")
                            orderby details.Field<string>("title")
                            select details;

                foreach (System.Data.DataRow movie in query)
                {
                    MetaData item = new MetaData(movie);
                    _items.Add(item);
                }
                _items.EnableSlowDataRequests = true;
                _items.RequestSlowDataHandler = new RequestSlowDataHandler(GetImages);
            }
            if (SortOrder == "YEAR")
            {
                string Search = String.Format("person = '{0}'", Actor.Replace("'", "''"));
                var query = from cast in StartPage.DataTable_Cast.Select(Search).AsEnumerable()
                            join details in StartPage.DataTable_MC.AsEnumerable() on cast.Field<string>("id") equals details.Field<string>("id")
                            orderby details.Field<string>("year") descending
                            select details;

                foreach (System.Data.DataRow movie in query)
                {
                    MetaData item = new MetaData(movie);
                    _items.Add(item);
                }
                _items.EnableSlowDataRequests = true;
                _items.RequestSlowDataHandler = new RequestSlowDataHandler(GetImages);
            }

            if (SortOrder == "CUSTOM")
            {
                string Search = String.Format("person = '{0}'", Actor.Replace("'", "''"));
                var query = from cast in StartPage.DataTable_Cast.Select(Search).AsEnumerable()
                            join details in StartPage.DataTable_MC.AsEnumerable() on cast.Field<string>("id") equals details.Field<string>("id")
                            select details;

                foreach (System.Data.DataRow movie in query)
                {
                    MetaData item = new MetaData(movie);
                    _items.Add(item);
                }
                _items.EnableSlowDataRequests = true;
                _items.RequestSlowDataHandler = new RequestSlowDataHandler(GetImages);
            }

        }


        /// <summary>
        /// Called by the list for one index; it casts that entry to MetaData and loads its cover
        /// from the Picture value through SettingsFile.LoadImage.
        /// </summary>
        private void GetImages(VirtualList list, int index)
        {
            MetaData item = (MetaData)list[index];
            item.Covers = SettingsFile.LoadImage(item.Picture);

        }
    }
}
