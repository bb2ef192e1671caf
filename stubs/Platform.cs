// Platform stand-in: the native bridge to the ad network and the game server. There is no ad
// network or game server here; this plain stand-in lets the project's code run. Only a test may
// make a video ready.
using System;

public static class Platform
{
    /// <summary>
    /// The platform has video rewards.
    /// </summary>
    public static bool IsShouldHaveVedio
    {
        get { return true; }
    }

    /// <summary>
    /// No ad network here, so no video is ever ready unless a test sets it.
    /// </summary>
    public static bool IsVedioReady;

    /// <summary>
    /// How many reward videos the game asked for.
    /// </summary>
    public static int vedioRequests;

    public static void SetVedioForGame()
    {
        vedioRequests++;
    }

    /// <summary>
    /// This machine's clock, in whole seconds.
    /// </summary>
    public static long GetServerTime()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }
}
