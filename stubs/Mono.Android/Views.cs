// Stand-in for Android's views and graphics (Android.Views, Android.Views.Animations,
// Android.Graphics): views are plain objects in a tree; layouts and animations are read from the
// app's Resources/ folder, as a phone reads its compiled resources.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views.Animations;
using Android.Widget;

namespace Android.Views
{
    public enum TextAlignment { Inherit = 0, Gravity = 1, TextStart = 2, TextEnd = 3, Center = 4, ViewStart = 5, ViewEnd = 6 }

    public class View
    {
        public int Id { get; set; }
        public ViewGroup Parent { get; internal set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public TextAlignment TextAlignment { get; set; }
        public Animation Animation { get; private set; }
        /// <summary>The colour set by SetBackgroundColor, or null (read by the device host).</summary>
        public Color? BackgroundColor { get; private set; }

        public event EventHandler Click;

        /// <summary>Raises Click; false when nothing listens, as Android's performClick.</summary>
        public bool PerformClick()
        {
            if (Click == null)
                return false;
            Click(this, EventArgs.Empty);
            return true;
        }

        public void BringToFront() => Parent?.BringChildToFront(this);
        /// <summary>
        /// Only stores the animation and plays nothing, unlike Android, where StartAnimation runs
        /// it on the view.
        /// </summary>
        public void StartAnimation(Animation animation) => Animation = animation;
        public void SetBackgroundColor(Color color) => BackgroundColor = color;

        public View FindViewById(int id) => FindViewTraversal(id);
        public T FindViewById<T>(int id) where T : View => (T)FindViewTraversal(id);
        internal virtual View FindViewTraversal(int id) => Id == id ? this : null;
    }

    public class ViewGroup : View
    {
        readonly List<View> children = new List<View>();

        public int ChildCount => children.Count;
        public View GetChildAt(int index) => children[index];

        /// <summary>
        /// Adds the child without checking for an existing parent, unlike Android, which throws
        /// when the child already has one.
        /// </summary>
        public void AddView(View child)
        {
            child.Parent = this;
            children.Add(child);
        }

        public void BringChildToFront(View child)
        {
            children.Remove(child);
            children.Add(child);
        }

        internal override View FindViewTraversal(int id) =>
            base.FindViewTraversal(id) ?? children.Select(c => c.FindViewTraversal(id)).FirstOrDefault(v => v != null);

        public class LayoutParams
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;
            public int Width { get; set; }
            public int Height { get; set; }

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }
        }
    }

    public interface IWindowManager
    {
        Display DefaultDisplay { get; }
    }

    class WindowManagerImpl : IWindowManager
    {
        public Display DefaultDisplay { get; } = new Display();
    }

    public class Display
    {
        /// <summary>
        /// Copies only height, width and density, and takes them from a new DisplayMetrics rather
        /// than from the real screen as Android does.
        /// </summary>
        public void GetMetrics(DisplayMetrics outMetrics)
        {
            var phone = new DisplayMetrics();
            outMetrics.HeightPixels = phone.HeightPixels;
            outMetrics.WidthPixels = phone.WidthPixels;
            outMetrics.Density = phone.Density;
        }
    }

    /// <summary>Makes views from Resources/layout/NAME.axml: one view per element.</summary>
    public class LayoutInflater
    {
        static readonly Dictionary<string, XDocument> layouts = new Dictionary<string, XDocument>();
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
        readonly Context context;

        LayoutInflater(Context context) => this.context = context;

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root)
        {
            string path = context.Resources.GetResourcePath(resource, "layout", ".axml");
            XDocument layout;
            lock (layouts)
                if (!layouts.TryGetValue(path, out layout))
                    layouts[path] = layout = XDocument.Load(path);
            View view = Create(layout.Root);
            if (root == null)
                return view;
            root.AddView(view);
            return root;
        }

        View Create(XElement element)
        {
            string name = element.Name.LocalName;
            Type type = name.Contains('.')
                ? typeof(View).Assembly.GetTypes().FirstOrDefault(t => t.GetCustomAttributes(typeof(RegisterAttribute), false)
                    .Cast<RegisterAttribute>().Any(r => r.Name == name.Replace('.', '/')))
                : typeof(View).Assembly.GetType("Android.Widget." + name) ?? typeof(View).Assembly.GetType("Android.Views." + name);
            if (type == null)
                throw new InvalidOperationException("Binary XML file: Error inflating class " + name);
            var view = (View)Activator.CreateInstance(type);
            // Only android:id, android:text and android:numColumns are read, whereas Android
            // applies every attribute of the element, such as sizes and colours.
            string id = (string)element.Attribute(android + "id");
            if (id != null)
            {
                string idName = id.Substring(id.IndexOf('/') + 1);
                view.Id = context.Resources.GetIdentifier(idName, "id", null);
                if (view.Id == 0)
                    throw new InvalidOperationException("No resource id for " + id);
            }
            if (view is TextView text)
                text.Text = (string)element.Attribute(android + "text");
            if (view is GridView grid && element.Attribute(android + "numColumns") != null)
                grid.NumColumns = (int)element.Attribute(android + "numColumns");
            foreach (var child in element.Elements())
                ((ViewGroup)view).AddView(Create(child));
            return view;
        }
    }
}

namespace Android.Views.Animations
{
    public class Animation
    {
        public long Duration { get; set; }
    }

    public static class AnimationUtils
    {
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";

        public static Animation LoadAnimation(Context context, int id)
        {
            // Keeps only the first android:duration in the file, or 0; Android builds the whole
            // animation the file describes.
            var root = XDocument.Load(context.Resources.GetResourcePath(id, "anim", ".xml")).Root;
            var duration = root.DescendantsAndSelf().Select(e => e.Attribute(android + "duration")).FirstOrDefault(a => a != null);
            return new Animation { Duration = duration == null ? 0 : (long)duration };
        }
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        static readonly Dictionary<int, string> names = new Dictionary<int, string>();
        readonly int argb;

        public Color(int argb) => this.argb = argb;

        static Color Named(uint argb, string name)
        {
            names[(int)argb] = name;
            return new Color((int)argb);
        }

        public static Color White { get; } = Named(0xFFFFFFFF, "White");
        public static Color Black { get; } = Named(0xFF000000, "Black");
        public static Color LightGray { get; } = Named(0xFFD3D3D3, "LightGray");
        public static Color Blue { get; } = Named(0xFF0000FF, "Blue");
        public static Color Red { get; } = Named(0xFFFF0000, "Red");

        /// <summary>Reads #RRGGBB or #AARRGGBB.</summary>
        public static Color ParseColor(string colorString)
        {
            // Accepts only hex forms. Colour names such as red, which Android's parseColor
            // accepts, throw a FormatException here.
            string hex = colorString.TrimStart('#');
            uint value = Convert.ToUInt32(hex, 16);
            if (hex.Length == 6)
                value |= 0xFF000000;
            else if (hex.Length != 8)
                throw new ArgumentException("Unknown color");
            return new Color((int)value);
        }

        public static explicit operator int(Color color) => color.argb;

        public override string ToString() => names.TryGetValue(argb, out var name) ? name : "#" + argb.ToString("X8");
    }

    public class Typeface
    {
        public string AssetPath { get; }

        Typeface(string assetPath) => AssetPath = assetPath;

        /// <summary>Throws, as on a phone, when the app has no such asset.</summary>
        public static Typeface CreateFromAsset(Android.Content.Res.AssetManager mgr, string path)
        {
            using (mgr.Open(path)) { }
            return new Typeface(path);
        }
    }
}
