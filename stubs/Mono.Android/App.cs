// Stand-in for Android's application framework (Android.App, Android.Content, Android.OS,
// Android.Util, Android.Manifest, Android.Resource): activities on a back stack, intents,
// the app's resources and assets read from files next to the assembly, one fixed phone screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Content.Res;
using Android.Util;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
    }

    public class Application : Context
    {
        static readonly Application context = new Application();
        public static Context Context => context;

        /// <summary>The activity on top of the back stack, or null once the last one finished (read by the device host).</summary>
        public static Activity CurrentActivity => Activity.BackStack.LastOrDefault();
    }

    public class Activity : Context
    {
        internal static readonly List<Activity> BackStack = new List<Activity>();

        public Intent Intent { get; set; }
        public Application Application => (Application)Android.App.Application.Context;
        public ActionBar ActionBar { get; } = new ActionBar();
        public IWindowManager WindowManager { get; } = new WindowManagerImpl();
        public View ContentView { get; private set; }

        internal static void Launch(Intent intent)
        {
            // This stub runs the whole launch inside StartActivity, calling OnCreate, OnStart and
            // OnResume before it returns, unlike Android, which queues the launch and returns at
            // once.
            var activity = (Activity)System.Activator.CreateInstance(intent.Component);
            activity.Intent = intent;
            BackStack.Add(activity);
            activity.OnCreate(null);
            activity.OnStart();
            activity.OnResume();
        }

        protected virtual void OnCreate(Android.OS.Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnResume() { }

        public virtual void OnBackPressed() => Finish();

        public virtual void Finish()
        {
            // Finishing only drops the activity from the list and resumes the one beneath if it
            // was on top; unlike Android, no OnPause, OnStop or OnDestroy runs.
            bool wasTop = Android.App.Application.CurrentActivity == this;
            BackStack.Remove(this);
            if (wasTop && BackStack.Count > 0)
                BackStack[BackStack.Count - 1].OnResume();
        }

        public void SetContentView(int layoutResId) =>
            ContentView = LayoutInflater.From(this).Inflate(layoutResId, null);

        public T FindViewById<T>(int id) where T : View => ContentView?.FindViewById<T>(id);
    }

    public class ActionBar
    {
        public class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }

        public bool DisplayShowHomeEnabled { get; private set; }
        public bool DisplayHomeAsUpEnabled { get; private set; }
        public bool DisplayShowTitleEnabled { get; private set; }
        public bool DisplayShowCustomEnabled { get; private set; }
        /// <summary>The bar itself, which hosts the custom view.</summary>
        public Android.Widget.Toolbar Toolbar { get; } = new Android.Widget.Toolbar();

        public void SetDisplayShowHomeEnabled(bool value) => DisplayShowHomeEnabled = value;
        public void SetDisplayHomeAsUpEnabled(bool value) => DisplayHomeAsUpEnabled = value;
        public void SetDisplayShowTitleEnabled(bool value) => DisplayShowTitleEnabled = value;
        public void SetDisplayShowCustomEnabled(bool value) => DisplayShowCustomEnabled = value;

        public void SetCustomView(View view, LayoutParams layoutParams)
        {
            view.LayoutParameters = layoutParams;
            Toolbar.AddView(view);
        }
    }
}

namespace Android.Content
{
    public class Context
    {
        Resources resources;
        public Context ApplicationContext => Android.App.Application.Context;
        public AssetManager Assets { get; } = new AssetManager();
        /// <summary>The resources of the app whose assembly holds this context's class.</summary>
        public Resources Resources => resources ??= new Resources(GetType().Assembly);

        public virtual void StartActivity(Intent intent) => Android.App.Activity.Launch(intent);
    }

    public class Intent
    {
        readonly Dictionary<string, string> extras = new Dictionary<string, string>();
        public Type Component { get; }

        public Intent(Context packageContext, Type type) => Component = type;

        public Intent PutExtra(string name, string value)
        {
            extras[name] = value;
            return this;
        }

        public string GetStringExtra(string name) => extras.TryGetValue(name, out var value) ? value : null;
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1 }
}

namespace Android.Content.Res
{
    /// <summary>Opens the app's Assets/ folder next to the assembly.</summary>
    public class AssetManager
    {
        public Stream Open(string fileName) => File.OpenRead(Path.Combine(AppContext.BaseDirectory, "Assets", fileName));
    }

    /// <summary>The app's resources: its generated Resource class, and Resources/ next to the assembly.</summary>
    public class Resources
    {
        static readonly Dictionary<string, string> folderOfType = new Dictionary<string, string>
        {
            ["id"] = "Id", ["layout"] = "Layout", ["anim"] = "Animation", ["drawable"] = "Drawable"
        };
        readonly Type resourceClass;

        internal Resources(Assembly app) =>
            resourceClass = app.GetTypes().FirstOrDefault(t => t.Name == "Resource" && t.GetNestedType("Id") != null);

        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();

        public int GetIdentifier(string name, string defType, string defPackage)
        {
            // The package argument is ignored, and an unknown resource type throws
            // KeyNotFoundException from the dictionary in this stub, where Android returns 0.
            var field = resourceClass?.GetNestedType(folderOfType[defType])?.GetField(name);
            return field == null ? 0 : (int)field.GetValue(null);
        }

        public string GetResourceEntryName(int resid)
        {
            var field = resourceClass?.GetNestedTypes().SelectMany(t => t.GetFields())
                .FirstOrDefault(f => f.FieldType == typeof(int) && (int)f.GetValue(null) == resid);
            if (field == null)
                throw new NotFoundException("Unable to find resource ID #0x" + resid.ToString("x"));
            return field.Name;
        }

        /// <summary>Path of a resource file such as Resources/layout/Main.axml.</summary>
        internal string GetResourcePath(int resid, string folder, string extension) =>
            Path.Combine(AppContext.BaseDirectory, "Resources", folder, GetResourceEntryName(resid) + extension);

        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message) { }
        }
    }
}

namespace Android.OS
{
    public class Bundle { }
}

namespace Android.Util
{
    /// <summary>Starts with the one phone screen that the stand-in plays.</summary>
    public class DisplayMetrics
    {
        /// <summary>
        /// These are fixed at 1080 by 1920 pixels and density 3, where Android reports the device's
        /// own screen.
        /// </summary>
        public int HeightPixels { get; set; } = 1920;
        public int WidthPixels { get; set; } = 1080;
        public float Density { get; set; } = 3f;
    }
}

namespace Android.Provider
{
    /// <summary>The app names this namespace in a using directive and calls nothing in it.</summary>
    public static class Settings { }
}

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }

    /// <summary>The platform's own resource ids.</summary>
    public static class Resource
    {
        public static class Animation
        {
            public const int LinearInterpolator = 17432587;
        }

        public static class Layout
        {
            public const int SimpleListItem1 = 17367043;
        }
    }
}
