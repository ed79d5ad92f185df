// Stand-in for the Play services client library (Com.Google.Android.Gms), which does not run here:
// empty declarations that src/Com/Google/Android/Gms/ compiles against; no game code calls them.
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status
    {
    }

    public class PendingResult<R>
    {
    }

    public class GoogleApiClient
    {
    }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class PlayerStats
    {
    }

    public class Stats_LoadPlayerStatsResultObject
    {
    }
}
