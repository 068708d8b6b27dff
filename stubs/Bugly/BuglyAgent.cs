// Stands in for the Bugly crash-report agent: records the calls and sends nothing.
using System;

public static class BuglyAgent
{
    public static string appId;
    public static bool exceptionHandlerEnabled;

    public static void InitWithAppId(string id)
    {
        appId = id;
        Console.WriteLine("Bugly: init " + id);
    }

    public static void EnableExceptionHandler()
    {
        exceptionHandlerEnabled = true;
    }
}
