/*
 * A hunter that starts with 50 lives instead of 2.
 */
namespace WindowsGame20110420
{
    class PlayerRydzyk : PlayerHunter
    {
        public PlayerRydzyk()
        {
            this.life = 50;
        }
    }
}
