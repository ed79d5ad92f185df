/// <summary>
/// Game-wide state that the scripts share; all 0 at launch.
/// </summary>
public static class GB
{
    /// <summary>
    /// 1 once no-ads is bought.
    /// </summary>
    public static int ads;

    /// <summary>
    /// 0 when sound is on, 1 when it is off.
    /// </summary>
    public static int sound;

    public static int dead;
    public static int start;
    public static int nagal;

    /// <summary>
    /// 1 while the knife is over a finger: the next hit kills.
    /// </summary>
    public static int finger;

    /// <summary>
    /// 1 while the knife is over the head: the next hit draws blood but does not kill.
    /// </summary>
    public static int fingerb;
}
