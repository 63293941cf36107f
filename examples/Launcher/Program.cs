// The start: the phone's part and no more. It starts the app's MainLauncher activity on the
// stand-in phone, then takes a person's taps from standard input, one command a line:
//   type ID TEXT | tap ID | select ID ITEM | menu ID | dialog TEXT | notification | back | screen
// and prints what happened after each.
using System.Reflection;
using Android;
using Android.App;
using Android.Content;

var main = Assembly.Load("SalCalcEG").GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
Run(() => Device.Start(new Intent(null, main)));
string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Trim().Split(' ', 3);
    string Word(int i) => words.Length > i ? words[i] : "";
    Console.WriteLine("> " + line.Trim());
    Run(() =>
    {
        switch (words[0])
        {
            case "type": Device.Type(Word(1), Word(2)); break;
            case "tap": Device.Tap(Word(1)); break;
            case "select": Device.Select(Word(1), Word(2)); break;
            case "menu": Device.Menu(Word(1)); break;
            case "dialog": Device.Press(line.Trim().Substring(6).Trim()); break;
            case "notification": Device.TapNotification(); break;
            case "back": Device.Back(); break;
            case "screen": Device.Screen().ForEach(Console.WriteLine); break;
            case "": break;
            default: throw new ArgumentException("unknown command " + words[0]);
        }
    });
}

static void Run(Action command)
{
    try
    {
        command();
    }
    catch (Exception e)
    {
        Device.Log("error: " + e.Message);
    }
    Device.Events.ForEach(e => Console.WriteLine("  " + e));
    Device.Events.Clear();
}
