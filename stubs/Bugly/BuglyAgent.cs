// Stands in for the Bugly crash-report agent: prints the init call and sends nothing.
using System;

public static class BuglyAgent
{
    public static void InitWithAppId(string id)
    {
        Console.WriteLine("Bugly: init " + id);
    }

    public static void EnableExceptionHandler()
    {
    }
}
