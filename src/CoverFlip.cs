/*
 * Holds a Flip string, starting as "Front", that the UI can bind to. Setting it through the
 * property or through Change raises a property change only when the value actually differs, so
 * bindings update once per real change.
 */
using System.IO.Compression;
using System.Net.NetworkInformation;
using Microsoft.MediaCenter.UI;
using Microsoft.MediaCenter.Hosting;

namespace MovieCollector_MCE
{
    public class CoverFlip : ModelItem
    {
        private string _flip;

        public string Flip
        {
            get { return _flip; }
            set
            {
                if (_flip != value)
                {
                    _flip = value;
                    FirePropertyChanged("Flip");
                }
            }
        } // Flip

        public void Change(string Doc)
        {
            Flip = Doc;
        } // Change

        public CoverFlip()
            : base()
        {
            _flip = "Front";
        } // constructor

    } //class
}
