// Stand-in for the phone's Java runtime (Mono.Android's Java.Lang): the base of Android's objects.
namespace Java.Lang
{
    public class Object
    {
    }
}
