using Microsoft.Xna.Framework;

namespace WindowsGame20110420
{
    /// <summary>
    /// An arcade level is won when playerOne's score reaches max_score; the win goes on to the next
    /// stage. A loss stays GameMode's.
    /// </summary>
    class GameModeArcade : GameMode
    {
        uint max_score;

        public GameModeArcade(Game1 game, uint max_score)
            : base(game)
        {
            this.max_score = max_score;
        }

        /// <summary>
        /// The win is checked after GameMode's loss checks, so a loss in the same frame comes first.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            if (max_score <= (Game as Game1).play.playerOne.score)
            {
                this.endGameWin();
            }
        }

        protected override void onEndGameWin()
        {
            Program.game.arcadeStageManager.Next().active();
        }
    }
}
