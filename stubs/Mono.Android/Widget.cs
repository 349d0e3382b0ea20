// Stand-in for Android's widgets (Android.Widget): text views, buttons, fields, layouts, lists
// and grids with their adapters, and toasts, which print "Toast: TEXT" on standard output.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        public string Text { get; set; }
        public int CurrentTextColor { get; private set; } = (int)Color.Black;

        public void SetTextColor(Color color) => CurrentTextColor = (int)color;
    }

    public class Button : TextView { }

    public class EditText : TextView { }

    public class ImageView : View { }

    public class LinearLayout : ViewGroup
    {
        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public int LeftMargin, TopMargin, RightMargin, BottomMargin;

            public LayoutParams(int width, int height) : base(width, height) { }

            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left;
                TopMargin = top;
                RightMargin = right;
                BottomMargin = bottom;
            }
        }
    }

    public class Toolbar : ViewGroup
    {
        public int ContentInsetStart { get; private set; }
        public int ContentInsetEnd { get; private set; }

        public void SetContentInsetsAbsolute(int contentInsetLeft, int contentInsetRight)
        {
            ContentInsetStart = contentInsetLeft;
            ContentInsetEnd = contentInsetRight;
        }
    }

    public abstract class BaseAdapter
    {
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
    }

    /// <summary>Shows each item's text in a TextView, as simple_list_item_1 does.</summary>
    public class ArrayAdapter<T> : BaseAdapter
    {
        readonly IList<T> objects;

        /// <summary>
        /// Ignores the context and the resource id, so each row is a new plain TextView, whereas
        /// Android inflates the given layout for it.
        /// </summary>
        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects) => this.objects = objects;

        public override int Count => objects.Count;
        public override Java.Lang.Object GetItem(int position) => objects[position]?.ToString();
        public override long GetItemId(int position) => position;
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = (TextView)convertView ?? new TextView();
            view.Text = objects[position]?.ToString();
            return view;
        }
    }

    public abstract class AdapterView : ViewGroup
    {
        public BaseAdapter Adapter { get; set; }
        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemLongClickEventArgs> ItemLongClick;

        /// <summary>A tap on row or cell N: a cell that listens for its own click takes it, else ItemClick.</summary>
        public bool PerformItemClick(int position)
        {
            View view = Adapter.GetView(position, null, this);
            if (view.PerformClick())
                return true;
            if (ItemClick == null)
                return false;
            ItemClick(this, new ItemClickEventArgs(position, Adapter.GetItemId(position)));
            return true;
        }

        /// <summary>A long tap on row or cell N.</summary>
        public bool PerformItemLongClick(int position)
        {
            if (ItemLongClick == null)
                return false;
            var e = new ItemLongClickEventArgs(position, Adapter.GetItemId(position));
            ItemLongClick(this, e);
            return e.Handled;
        }

        public class ItemClickEventArgs : EventArgs
        {
            public int Position { get; }
            public long Id { get; }

            public ItemClickEventArgs(int position, long id)
            {
                Position = position;
                Id = id;
            }
        }

        public class ItemLongClickEventArgs : ItemClickEventArgs
        {
            public bool Handled { get; set; } = true;

            public ItemLongClickEventArgs(int position, long id) : base(position, id) { }
        }
    }

    public class ListView : AdapterView { }

    public class GridView : AdapterView
    {
        public int NumColumns { get; set; } = 1;
    }

    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast
    {
        readonly string text;

        Toast(string text) => this.text = text;

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);

        public void Show() => Console.WriteLine("Toast: " + text);
    }
}
