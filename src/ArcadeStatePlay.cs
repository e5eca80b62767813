/*
 * Sets up an arcade play session. The constructor turns the level number into a score threshold.
 * active() then removes every running game component and adds a new play scene loaded from the
 * level file, a 2D overlay and a minimap. It next adds either an enemy generator or one extra
 * player, and finally the arcade game mode with the same threshold.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace WindowsGame20110420
{
    class ArcadeStatePlay : ArcadeState
    {
        uint level;
        uint max_score;
        public ArcadeStatePlay(uint level)
        {
            this.level = level;
            // Level 1 gives 20 and level 2 gives 30; level 3 and any other value, including 0,
            // give 1.
            switch (level)
            {
                case 1: max_score = 20; break;
                case 2: max_score = 30; break;
                case 3: max_score = 1; break;
                default: max_score = 1; break;
            }
        }
        public override void active()
        {
            // Clearing first means no component from the previous state keeps updating or drawing
            // alongside the new scene.
            Program.game.Components.Clear();

            // The scene is stored in game.play before the level switch because level 3 calls
            // addPlayer on it.
            Program.game.play = new ComponentPlay(Program.game, "data\\level1.xml");
            Program.game.Components.Add(Program.game.play);

            Program.game.Components.Add(new ComponentPlay2d());
            Program.game.Components.Add(new ComponentMiniMap(Program.game));
            switch (level)
            {
                // Level 3 adds a single player and no enemy generator.
                case 3:
                    Program.game.play.addPlayer(new PlayerRydzyk());
                    break;
                default:
                    Program.game.Components.Add(new EnemysGenerator(Program.game, max_score));
                    break;
            }
            

            Program.game.Components.Add(new GameModeArcade(Program.game, max_score));
        }
    }
}
