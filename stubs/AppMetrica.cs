// Stand-in for the AppMetrica analytics SDK, which can't be had here: each reported event is kept
// and printed with its parameters instead of being sent.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class AppMetrica
{
    public static readonly AppMetrica Instance = new AppMetrica();

    public readonly List<string> Events = new List<string>();

    public void ReportEvent(string message)
    {
        ReportEvent(message, new Hashtable());
    }

    public void ReportEvent(string message, Hashtable parameters)
    {
        var text = message + string.Concat(parameters.Keys.Cast<object>().OrderBy(k => k.ToString()).Select(k => "; " + k + "=" + parameters[k]));
        Events.Add(text);
        Console.WriteLine("analytics: " + text);
    }
}
