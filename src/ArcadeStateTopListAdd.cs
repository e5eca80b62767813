namespace WindowsGame20110420
{
    /// <summary>
    /// After the last level: score entry for the arcade's area.
    /// </summary>
    class ArcadeStateTopListAdd : ArcadeState
    {
        public override void active()
        {
            Program.game.Components.Clear();
            Program.game.Components.Add(new ComponentTopListAdd(Program.game, Db.arcadeAreaId));
        }
    }
}
