// Stand-in for the Windows Media Center SDK (Microsoft.MediaCenter.UI), which only Windows Media Center
// provides: the members the add-in uses, doing their work in plain .NET. Nothing here draws or plays.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;

namespace Microsoft.MediaCenter.UI
{
    /// <summary>Base of the models: tells whoever binds to it (the markup) which property changed.</summary>
    public class ModelItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public ModelItem Owner { get; protected set; }

        protected void FirePropertyChanged(string property)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
        }
    }

    /// <summary>A model offering a list of options to choose from.</summary>
    public class Choice : ModelItem
    {
        private IList options;

        public IList Options
        {
            get { return options; }
            set { options = value; FirePropertyChanged("Options"); }
        }
    }

    public class ListDataSet : ArrayList
    {
    }

    public class ArrayListDataSet : ListDataSet
    {
    }

    /// <summary>Named values that the markup reads as Entries.#Name.</summary>
    public class PropertySet
    {
        private readonly Dictionary<string, object> entries = new Dictionary<string, object>();

        public IDictionary<string, object> Entries
        {
            get { return entries; }
        }
    }

    public delegate void RequestSlowDataHandler(VirtualList list, int index);

    /// <summary>
    /// A list whose slow data (covers) is asked for item by item: the host calls
    /// RequestSlowDataHandler for an item when it comes into view, if EnableSlowDataRequests is set.
    /// </summary>
    public class VirtualList : ArrayList
    {
        public bool EnableSlowDataRequests { get; set; }

        public RequestSlowDataHandler RequestSlowDataHandler { get; set; }
    }

    /// <summary>An image by its URI; the host would draw it.</summary>
    public class Image
    {
        private readonly string uri;

        public Image(string uri)
        {
            this.uri = uri;
        }

        public override string ToString()
        {
            return uri;
        }
    }

    /// <summary>A sound by its URI; the host would play it.</summary>
    public class Sound
    {
        private readonly string uri;

        public Sound(string uri)
        {
            this.uri = uri;
        }

        public override string ToString()
        {
            return uri;
        }
    }

    /// <summary>A string the user edits on screen; the name only labels it for the host.</summary>
    public class EditableText : ModelItem
    {
        private string value;

        public EditableText(ModelItem owner, string name)
        {
            Owner = owner;
        }

        public string Value
        {
            get { return value; }
            set
            {
                if (this.value != value)
                {
                    this.value = value;
                    FirePropertyChanged("Value");
                }
            }
        }
    }

    /// <summary>Lets the markup reach a non-public member.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class MarkupVisibleAttribute : Attribute
    {
    }

    public delegate void DeferredHandler(object args);

    public static class Application
    {
        /// <summary>Runs the handler once the delay has passed.</summary>
        public static void DeferredInvoke(DeferredHandler handler, object args, TimeSpan delay)
        {
            Thread.Sleep(delay);
            handler(args);
        }
    }
}
