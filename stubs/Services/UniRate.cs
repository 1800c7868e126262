// Stand-in for UniRate (the rate-this-app prompt): prints the prompt it would show.
using System;

public class UniRate
{
    static readonly UniRate instance = new UniRate();
    public static UniRate Instance { get { return instance; } }

    public void RateIfNetworkAvailable()
    {
        Console.WriteLine("[Rate this game] If you enjoy playing, would you mind taking a moment to rate it? (Rate it now / Remind me later / No, thanks)");
    }
}
