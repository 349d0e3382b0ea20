// Stand-in for the pulsator4droid library (PL.Bclogic.Pulsator4droid.Library): a pulse view that
// keeps its settings; Start sets it going, with nothing drawn.
using Android.Runtime;
using Android.Views;

namespace PL.Bclogic.Pulsator4droid.Library
{
    [Register("pl/bclogic/pulsator4droid/library/PulsatorLayout", DoNotGenerateAcw = true)]
    public class PulsatorLayout : ViewGroup
    {
        public int Count { get; set; }
        public int Duration { get; set; }
        public int Color { get; set; }
        public int Interpolator { get; set; }
        public bool IsStarted { get; private set; }

        public void Start() => IsStarted = true;
    }
}
