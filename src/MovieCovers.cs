/*
 * Base model for list items that expose a cover image, raising a property change on each
 * assignment so bound views redraw.
 */
using Microsoft.MediaCenter.UI;

namespace MovieCollector_MCE
{
    public class MovieCovers : ModelItem
    {
        private Image _covers;

        public Image Covers
        {
            get
            {
                return _covers;
            }
            set
            {
                _covers = value;
                FirePropertyChanged("Covers");
            }
        }
    }
}
