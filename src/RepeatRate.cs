/*
 * Sets a scroller's key repeat threshold by reflection, walking its public View, then that view's
 * public Control, then the control's non-public KeyRepeatThreshold.
 */
using System.IO.Compression;
using System.Data;
using System.Net.NetworkInformation;
using Microsoft.MediaCenter.UI;
using Microsoft.MediaCenter.Hosting;
using System.Reflection;

namespace MovieCollector_MCE
{
    public class RepeatRate : ModelItem
    {
        public void FixRepeatRate(object scroller, uint val)
        {
            // If a property is not found at any step, GetProperty returns null and the following
            // call throws NullReferenceException.
            PropertyInfo prop = scroller.GetType().GetProperty("View", BindingFlags.Public | BindingFlags.Instance);
            object view = prop.GetValue(scroller, null);

            prop = view.GetType().GetProperty("Control", BindingFlags.Public | BindingFlags.Instance);
            object queueControl = prop.GetValue(view, null);

            prop = queueControl.GetType().GetProperty("KeyRepeatThreshold", BindingFlags.NonPublic | BindingFlags.Instance);
            prop.SetValue(queueControl, val, null);
        } // FixRepeatRate
    } // class
}
