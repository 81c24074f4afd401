// Stand-in for the phone's SDK plugin (store billing, ads, leaderboard and rating), which runs only on a
// phone. It writes each request and its answer to the log. A purchase (39) answers unpaid unless paid
// is set, and only a test sets it.
using UnityEngine;

public static class PlatformSDK
{
    public static bool paid = false;

    /// <summary>
    /// Answers whether the request went through.
    /// </summary>
    public static bool Call(int id, int intValue, string stringValue)
    {
        bool done = id != 39 || paid;
        Debug.Log("SDK " + id + " " + intValue + " " + stringValue + ": " + (done ? "done" : "unpaid"));
        return done;
    }
}
