// Stand-in for the Box Local Com Server, a Box program not held here: it only says that it started.
class LocalComServer
{
    static void Main()
    {
        System.Console.WriteLine("Box Local Com Server stand-in started");
    }
}
