// Stand-in for the native message popup (MobileNativeMessage): prints the popup as [title] message.
using System;

public class MobileNativeMessage
{
    public MobileNativeMessage(string title, string message)
    {
        Console.WriteLine("[" + title + "] " + message);
    }
}
