using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using PCycle;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Drives the app as the device host does; the database lives in a temporary HOME's Personal folder.</summary>
    static class Phone
    {
        static Phone()
        {
            Environment.SetEnvironmentVariable("HOME", Directory.CreateTempSubdirectory("pcycle").FullName);
            Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create);
        }

        /// <summary>Closes every screen and deletes the database.</summary>
        public static void Reset()
        {
            while (Application.CurrentActivity != null)
                Application.CurrentActivity.Finish();
            new MySqliteCipher().DeleteDatabaseWhole();
        }

        public static void StartApp() =>
            Application.Context.StartActivity(new Intent(Application.Context, typeof(MainActivity)));

        public static Activity Screen => Application.CurrentActivity;

        public static T View<T>(int id) where T : View => Screen.FindViewById<T>(id) ?? Screen.ActionBar.Toolbar.FindViewById<T>(id);

        public static string Text(int id) => View<TextView>(id).Text;

        public static void Tap(int id) => View<View>(id).PerformClick();

        /// <summary>Runs the action and returns what it printed, toasts included.</summary>
        public static string Output(Action action)
        {
            var writer = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(writer);
            try { action(); }
            finally { Console.SetOut(console); }
            return writer.ToString();
        }

        /// <summary>Logs a period through the Add Log screen, from the main screen.</summary>
        public static string LogPeriod(string start, string end, string cycleLength) => Output(() =>
        {
            Tap(Resource.Id.btnAddLog);
            View<EditText>(Resource.Id.txtStartDate).Text = start;
            View<EditText>(Resource.Id.txtEndDate).Text = end;
            View<EditText>(Resource.Id.txtCycleLength).Text = cycleLength;
            Tap(Resource.Id.btnSave);
        });

        /// <summary>The texts of a list's rows.</summary>
        public static string[] Rows(int id)
        {
            var list = View<AdapterView>(id);
            return Enumerable.Range(0, list.Adapter.Count).Select(i => ((TextView)list.Adapter.GetView(i, null, list)).Text).ToArray();
        }
    }
}
