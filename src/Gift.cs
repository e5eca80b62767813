/*
 * Plain data pairing an owning Player with a 3D position that starts at z 0.1.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace WindowsGame20110420
{
     public class Gift
     {
          public Player owner;
          public Vector3 position = new Vector3(0, 0, 0.1f);

          public Gift()
          {
          }
     }
}
