/*
 * Holds the text typed into a jump-in-list box and turns it into a scroll offset for the markup.
 * FindMovie finds the first MetaData in the list whose title starts with the typed text, ignoring
 * case, records its position in Jump and its distance from the caller's index in JILindex, and
 * raises change notices so bound markup can move.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.MediaCenter.UI;
using Microsoft.MediaCenter;

namespace MovieCollector_MCE
{
    public class JumpInList : ModelItem
    {
        private EditableText _JILtext;
        [MarkupVisible]
        internal EditableText JILtext
        {
            get { return _JILtext; }
            set
            {
                if (_JILtext != value)
                {
                    _JILtext = value;
                    FirePropertyChanged("JILtext");
                }
            }
        }

        private int _JILindex;
        [MarkupVisible]
        internal int JILindex
        {
            get { return _JILindex; }
	    set 
	    {
		if (_JILindex != value)
		{
		  _JILindex = value;
		  FirePropertyChanged("JILindex");

                }
	    }
        }

	private int _Jump;
	[MarkupVisible]
        internal int Jump
        {
           get { return _Jump; }
        }

        public JumpInList()
        {
            // The text model is created with this item's Owner and the name "JIL", then cleared so
            // the box starts empty.
            _JILtext = new EditableText(Owner, "JIL");
            JILtext.Value = "";
        }

	//Method for finding a movie and jumping scrolling to it
	public void FindMovie(string gettitle, int getindex, IList list)
	{
	    if (gettitle.Length == 0)//return if there is nothing to find
	    {
		return;
		}
            // If no title matches, Jump stays 0 without a change notice and JILindex keeps its
            // previous value.
            _Jump = 0;
            foreach (MetaData entry in list)
            {
		if (entry.Title.ToLower().StartsWith(gettitle.ToLower()))
                {
                    _Jump = list.IndexOf(entry);
		    // Current index 3 with a match at 10 gives 7; a match at 1 gives -2. Jump has no
		    // setter, so its notice is raised by hand below.
		    JILindex = _Jump - getindex;  
                    FirePropertyChanged("Jump");  
		    break; 
                }
            }
	}

    }
}
