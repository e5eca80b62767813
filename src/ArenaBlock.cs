using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;

namespace WindowsGame20110420
{
    /// <summary>
    /// One cell of the arena: its kind, its floor height z, a texture for each face (0 floor, 1 to 4
    /// the sides, 5 the ceiling) and the models that stand on it.
    /// </summary>
    public class ArenaBlock
    {
        public int x, y;
        public float z;
        public bool is_wall, is_forbidden, is_door, is_start, is_for_gift, is_ceiling;
        public Texture2D texture0, texture1, texture2, texture3, texture4, texture5;
        public float textureHeight = 1;
        public float modelsRotZ;
        public List<Model> models = new List<Model>();
    }
}
