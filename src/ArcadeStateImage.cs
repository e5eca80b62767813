using Microsoft.Xna.Framework.Graphics;

namespace WindowsGame20110420
{
    /// <summary>
    /// The picture shown before a level, with a caption naming it.
    /// </summary>
    class ArcadeStateImage : ArcadeState
    {
        string caption;

        public ArcadeStateImage(string caption)
        {
            this.caption = caption;
        }

        public override void active()
        {
            Program.game.Components.Clear();
            Program.game.Components.Add(new ComponentArcadeImage(Program.game, Program.game.Content.Load<Texture2D>("arcade"), caption));
        }
    }
}
