/*
 * Two immutable event-argument types: one reports a total count with a description, the other
 * reports one processed item by its position along with the item and its result. Values are set
 * only through the constructors and read through get-only properties, and ToString renders each as
 * a brace-wrapped list.
 */
#pragma warning disable 1591

using System;
using System.Diagnostics;
using System.Globalization;

namespace MidaDex.Services
{
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these simple members instead of into them.
    /// </summary>
    [DebuggerStepThrough]
    public class ItemsRetrievedEventArgs : EventArgs
    {
        public ItemsRetrievedEventArgs(int total, string description)
        {
            _total = total;
            _description = description;
        }

        public int Total
        {
            get { return _total; }
        }

        public String Description
        {
            get { return _description; }
        }

        public override string ToString()
        {
            // Total is formatted with the current culture, so the resulting text can vary by
            // locale.
            return "{Total=" + Total.ToString(CultureInfo.CurrentCulture) + ", Description=" + Description + "}";
        }

        // Backup fields for properties
        private int _total;
        private string _description;
    }

    [DebuggerStepThrough]
    public class ItemProcessedEventArgs : EventArgs
    {
        public ItemProcessedEventArgs(int position, Object item, Object result)
        {
            _position = position;
            _item = item;
            _result = result;
        }

        public int Position
        {
            get { return _position; }
        }

        public Object Item
        {
            get { return _item; }
        }

        public Object Result
        {
            get { return _result; }
        }

        public override string ToString()
        {
            // Item and Result are appended only when non-null; for example, position 3 with a null
            // Result gives {Position=3, Item=...}.
            string s = "{Position=" + Position.ToString(CultureInfo.CurrentCulture);
            if (Item != null)
                s += ", Item=" + Item.ToString();
            if (Result != null)
                s += ", Result=" + Result.ToString();
            s += "}";
            return s;
        }


        // Backup fields for the properties
        private int _position;
        private Object _item;
        private Object _result;
    }
}
