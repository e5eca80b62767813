/*
 * Enemy that goes for a random gift, takes it and heads for a random door. The constructor fixes
 * the door and the gift and picks one of three models. update runs a two-step state machine, hunt
 * then escape, only while life is above zero, and passes on to the base update in every case.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace WindowsGame20110420
{
    class PlayerThief : PlayerEnemy
    {
        /// <summary>
        /// Chosen once at construction and never changed.
        /// </summary>
        private Gift target;
        /// <summary>
        /// Starts at hunt, the enum's zero value.
        /// </summary>
        private PlayerThiefSteps step;
        private Vector3 escapePoint;
        private Model model = null;      

        public PlayerThief()
        {
            this.escapePoint = Program.game.play.arena.getRandomDoor();            

            this.target = Common.getRandomItemFromList<Gift>(Program.game.play.gifts);
       
            // Next(3) gives 0, 1 or 2, one value per model.
            switch (Common.random.Next(3))
            {
                case 0:
                    this.model = Program.game.Content.Load<Model>("priest");   
                    break;
                case 1:
                    this.model = Program.game.Content.Load<Model>("models/mocher1");   
                    break;
                default:
                    this.model = Program.game.Content.Load<Model>("models/mocher2");  
                    break;
            }
        }

        public override void update(GameTime gameTime)
        {
            if (0 < this.life)
            {
                switch (step)
                {
                    case PlayerThiefSteps.hunt:
                        double dist = goAfterTarget(this.target.position.X, this.target.position.Y);
                        // The gift is taken only within 0.1 of it, and only when it has no owner
                        // or its owner's life is 0. Otherwise the thief keeps moving with go = 1.
                        if (dist < 0.1
                            && (this.target.owner == null || this.target.owner.life == 0))
                        {
                            this.go = 0;
                            this.target.owner = this;
                            // Nothing sets the step back to hunt once escape is reached.
                            this.step = PlayerThiefSteps.escape;
                        }
                        else
                        {
                            this.go = 1;
                        }
                        
                        break;
                    case PlayerThiefSteps.escape:
                        goAfterTarget(this.escapePoint.X, this.escapePoint.Y);                        
                        break;
                }
            }
            // Runs even when life is 0 or below.
            base.update(gameTime);
        }

        public override Model getModel()
        {
            return model;
        }
        private enum PlayerThiefSteps
        {
            hunt = 0,
            escape = 1
        }
    }
}
