using Android;
using Android.Content;
using Android.Widget;
using SalCalcEG;
using Xunit;

// The app keeps its state in static fields, and so does the stand-in phone.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SalCalcEG.Tests
{
    /// <summary>
    /// Each test starts the app on a phone just switched on, as the launcher does.
    /// </summary>
    public abstract class PhoneTest
    {
        protected PhoneTest()
        {
            Device.Reset();
            MainActivity.calc.GetRes_Calc_egyptians();
            Class_calc.calc.si_allowed_Auto = false;
            Device.Start(new Intent(null, typeof(MainActivity)));
        }

        protected static string Text(string id) => ((TextView)Device.Find(id)).Text;

        protected static bool Shown(string id) => Device.Find(id).IsShown;

        protected static string Say(int id) => Device.Top.Resources.GetString(id);

        protected static void Calculate(string amount)
        {
            Device.Type("Text_Amount", amount);
            Device.Menu("button1");
        }
    }
}
