// The device host: plays the phone for the app. It starts the activity marked MainLauncher,
// prints the screen, then reads commands from standard input, one a line:
//   tap ID | type ID TEXT | item ID N | hold ID N | back
// and prints the screen again after each. It ends at end of input or when the last activity finishes.
using System;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

// A phone gives the app its Personal folder, where PCycle.db lives; here it is $HOME/Documents.
Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create);
Type launcher = typeof(PCycle.MainActivity).Assembly.GetTypes()
    .Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
Application.Context.StartActivity(new Intent(Application.Context, launcher));
PrintScreen();
string line;
while (Application.CurrentActivity != null && (line = Console.ReadLine()) != null)
{
    string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
        continue;
    Console.WriteLine("> " + line.Trim());
    Activity activity = Application.CurrentActivity;
    try
    {
        switch (words[0])
        {
            case "back": activity.OnBackPressed(); break;
            case "tap": Find<View>(activity, words[1]).PerformClick(); break;
            case "type": Find<EditText>(activity, words[1]).Text = words.Length > 2 ? words[2] : ""; break;
            case "item": Find<AdapterView>(activity, words[1]).PerformItemClick(int.Parse(words[2])); break;
            case "hold": Find<AdapterView>(activity, words[1]).PerformItemLongClick(int.Parse(words[2])); break;
            default: Console.WriteLine("unknown command; use tap ID, type ID TEXT, item ID N, hold ID N or back"); continue;
        }
    }
    catch (Exception e) when (e is IndexOutOfRangeException || e is ArgumentException || e is FormatException || e is InvalidOperationException)
    {
        Console.WriteLine("error: " + e.Message);
        continue;
    }
    PrintScreen();
}

static T Find<T>(Activity activity, string name) where T : View
{
    int id = activity.Resources.GetIdentifier(name, "id", null);
    View view = id == 0 ? null : activity.FindViewById<View>(id) ?? activity.ActionBar.Toolbar.FindViewById(id);
    return view as T ?? throw new InvalidOperationException("no " + typeof(T).Name + " with id " + name + " on this screen");
}

static void PrintScreen()
{
    Activity activity = Application.CurrentActivity;
    if (activity == null)
    {
        Console.WriteLine("== (the app is closed) ==");
        return;
    }
    Console.WriteLine("== " + activity.GetType().Name + " ==");
    PrintView(activity, activity.ActionBar.Toolbar);
    PrintView(activity, activity.ContentView);
}

static void PrintView(Activity activity, View view)
{
    string name = view.Id == 0 ? null : activity.Resources.GetResourceEntryName(view.Id);
    if (name != null && view is TextView text)
        Console.WriteLine(name + ": " + (text.Text ?? "").Replace("\n", "\n    "));
    else if (name != null && view is AdapterView list && list.Adapter != null)
    {
        Console.WriteLine(name + ":");
        int columns = list is GridView grid ? grid.NumColumns : 1;
        for (int i = 0; i < list.Adapter.Count; i += columns)
        {
            var cells = Enumerable.Range(i, Math.Min(columns, list.Adapter.Count - i))
                .Select(n => Cell(list.Adapter.GetView(n, null, list), columns));
            Console.WriteLine(columns == 1 ? "  " + i + ": " + string.Concat(cells) : "  " + string.Join(" ", cells));
        }
    }
    if (view is ViewGroup group)
        for (int i = 0; i < group.ChildCount; i++)
            PrintView(activity, group.GetChildAt(i));
}

// A list row is its text; a grid cell is "TEXT:COLOUR", with "/BACKGROUND" where it has one.
static string Cell(View cell, int columns)
{
    TextView text = cell as TextView ?? Descendants(cell).OfType<TextView>().First();
    if (columns == 1)
        return text.Text;
    return (text.Text + ":" + new Color(text.CurrentTextColor) + (cell.BackgroundColor is Color b ? "/" + b : "")).PadRight(15);
}

static System.Collections.Generic.IEnumerable<View> Descendants(View view)
{
    if (view is ViewGroup group)
        for (int i = 0; i < group.ChildCount; i++)
        {
            yield return group.GetChildAt(i);
            foreach (View child in Descendants(group.GetChildAt(i)))
                yield return child;
        }
}
