/*
 * Builds the main menu's four buttons: Arcade, Top List and Credits each replace the shown screens
 * with their own, and Exit closes the game.
 */
namespace WindowsGame20110420
{
    /// <summary>
    /// The main menu: Arcade, Top List, Credits and Exit.
    /// </summary>
    class ComponentMenuMain : ComponentMenuHardcode
    {
        public ComponentMenuMain(Game1 game)
            : base(game)
        {
            addNewButton("Arcade", delegate
            {
                // A fresh manager on each press starts the arcade over at its first stage, the
                // picture before level 1.
                game.arcadeStageManager = new ArcadeStageManager();
                game.arcadeStageManager.Current.active();
            });
            addNewButton("Top List", delegate
            {
                game.Components.Clear();
                game.Components.Add(new ComponentTopList(game));
            });
            addNewButton("Credits", delegate
            {
                game.Components.Clear();
                game.Components.Add(new ComponentCredits(game));
            });
            addNewButton("Exit", game.Exit);
        }
    }
}
