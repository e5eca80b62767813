namespace WindowsGame20110420
{
    /// <summary>
    /// One stage of the arcade; active() puts its screen in place of the current one.
    /// </summary>
    public abstract class ArcadeState
    {
        public abstract void active();
    }
}
