using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;

namespace WindowsGame20110420
{
    static class Common
    {
        public static System.Random random = Program.random;

        public static T getRandomItemFromList<T>(List<T> list)
        {
            return list[random.Next(list.Count)];
        }

        /// <summary>
        /// Puts back the device state that SpriteBatch changes, so 3D drawing that follows is right.
        /// </summary>
        public static void restore3Dsupport()
        {
            GraphicsDevice device = Program.game.GraphicsDevice;
            device.BlendState = BlendState.Opaque;
            device.DepthStencilState = DepthStencilState.Default;
            device.SamplerStates[0] = SamplerState.LinearWrap;
        }
    }
}
