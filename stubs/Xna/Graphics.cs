// Stand-in for XNA 4.0 graphics: 2D (Clear, SpriteBatch, SpriteFont) is drawn for real into a back
// buffer that the game window shows; 3D (DrawUserIndexedPrimitives, ModelMesh.Draw, effect passes) is
// accepted and not drawn, because a renderer is not rebuilt.
using System.Collections.Generic;
using System.Drawing.Imaging;

namespace Microsoft.Xna.Framework.Graphics
{
    public struct Viewport
    {
        public int Width, Height;

        public float AspectRatio { get { return (float)Width / Height; } }
    }

    public class GraphicsDevice
    {
        internal System.Drawing.Bitmap backBuffer;
        internal System.Drawing.Graphics graphics;

        /// <summary>
        /// These states are only stored and change nothing drawn here, while in XNA they set
        /// blending, depth testing and sampling for later draws.
        /// </summary>
        public BlendState BlendState = BlendState.Opaque;
        public DepthStencilState DepthStencilState = DepthStencilState.Default;
        public RasterizerState RasterizerState = new RasterizerState();
        public SamplerState[] SamplerStates = { SamplerState.LinearWrap };

        internal GraphicsDevice(int width, int height)
        {
            backBuffer = new System.Drawing.Bitmap(width, height);
            graphics = System.Drawing.Graphics.FromImage(backBuffer);
            // Scaled sprites are sampled nearest-neighbour here, whereas XNA's SpriteBatch.Begin()
            // defaults to LinearClamp filtering, so stretched textures look blockier than under
            // XNA.
            graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Half;
        }

        public Viewport Viewport
        {
            get { return new Viewport { Width = backBuffer.Width, Height = backBuffer.Height }; }
        }

        public Rectangle ScissorRectangle
        {
            // Always the whole back buffer and read-only, unlike XNA's, which can be set.
            get { return new Rectangle(0, 0, backBuffer.Width, backBuffer.Height); }
        }

        public void Clear(Color color)
        {
            graphics.Clear(color.ToDrawing());
        }

        public void DrawUserIndexedPrimitives<T>(PrimitiveType primitiveType, T[] vertexData, int vertexOffset, int numVertices, int[] indexData, int indexOffset, int primitiveCount)
        {
        }
    }

    /// <summary>
    /// Draws with the device's own Graphics and holds nothing of its own, so Dispose has nothing to
    /// release.
    /// </summary>
    public class SpriteBatch : System.IDisposable
    {
        GraphicsDevice device;

        public SpriteBatch(GraphicsDevice graphicsDevice)
        {
            device = graphicsDevice;
        }

        /// <summary>
        /// Each Draw paints at once, not when End is called as with XNA's default deferred
        /// batching; what lands on screen still follows the order of calls.
        /// </summary>
        public void Begin()
        {
        }

        public void End()
        {
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Scales the texture into the rectangle, each channel multiplied by the colour's.
        /// </summary>
        public void Draw(Texture2D texture, Rectangle destinationRectangle, Color color)
        {
            device.graphics.DrawImage(texture.tinted(color),
                new System.Drawing.Rectangle(destinationRectangle.X, destinationRectangle.Y, destinationRectangle.Width, destinationRectangle.Height));
        }

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color)
        {
            using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(color.ToDrawing()))
                device.graphics.DrawString(text, spriteFont.font, brush, position.X, position.Y, System.Drawing.StringFormat.GenericTypographic);
        }
    }

    public class SpriteFont
    {
        internal System.Drawing.Font font;
        static System.Drawing.Graphics measure = System.Drawing.Graphics.FromImage(new System.Drawing.Bitmap(1, 1));

        internal SpriteFont(System.Drawing.Font font)
        {
            this.font = font;
        }

        /// <summary>
        /// Width of the text and the height of a line.
        /// </summary>
        public Vector2 MeasureString(string text)
        {
            System.Drawing.SizeF size = measure.MeasureString(text, font, new System.Drawing.PointF(), System.Drawing.StringFormat.GenericTypographic);
            // Text with line breaks still measures one line high here, while XNA adds a line's
            // spacing for each break.
            return new Vector2(size.Width, font.GetHeight());
        }
    }

    public class Texture2D
    {
        System.Drawing.Bitmap bitmap;
        Dictionary<int, System.Drawing.Bitmap> tints = new Dictionary<int, System.Drawing.Bitmap>();

        internal Texture2D(System.Drawing.Bitmap bitmap)
        {
            this.bitmap = bitmap;
        }

        internal System.Drawing.Bitmap tinted(Color color)
        {
            int key = color.ToDrawing().ToArgb();
            System.Drawing.Bitmap result;
            if (!tints.TryGetValue(key, out result))
            {
                result = new System.Drawing.Bitmap(bitmap.Width, bitmap.Height);
                ImageAttributes attributes = new ImageAttributes();
                attributes.SetColorMatrix(new ColorMatrix(new float[][] {
                    new float[] { color.R / 255f, 0, 0, 0, 0 },
                    new float[] { 0, color.G / 255f, 0, 0, 0 },
                    new float[] { 0, 0, color.B / 255f, 0, 0 },
                    new float[] { 0, 0, 0, color.A / 255f, 0 },
                    new float[] { 0, 0, 0, 0, 1 } }));
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(result))
                    g.DrawImage(bitmap, new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), 0, 0, bitmap.Width, bitmap.Height, System.Drawing.GraphicsUnit.Pixel, attributes);
                tints[key] = result;
            }
            return result;
        }
    }

    public class Model
    {
        public List<ModelMesh> Meshes = new List<ModelMesh>();
    }

    public class ModelMesh
    {
        public List<BasicEffect> Effects = new List<BasicEffect>();

        public void Draw()
        {
        }
    }

    public class BasicEffect
    {
        public Matrix World, View, Projection;
        public bool LightingEnabled, TextureEnabled;
        public Texture2D Texture;
        public EffectTechnique CurrentTechnique = new EffectTechnique();

        public BasicEffect(GraphicsDevice device)
        {
        }

        public void EnableDefaultLighting()
        {
            LightingEnabled = true;
        }
    }

    public class EffectTechnique
    {
        public List<EffectPass> Passes = new List<EffectPass> { new EffectPass() };
    }

    public class EffectPass
    {
        public void Apply()
        {
        }
    }

    public struct VertexPositionNormalTexture
    {
        public Vector3 Position, Normal;
        public Vector2 TextureCoordinate;
    }

    public enum PrimitiveType { TriangleList }

    public enum CullMode { CullCounterClockwiseFace }

    public enum FillMode { Solid }

    public class BlendState
    {
        public static readonly BlendState Opaque = new BlendState(), AlphaBlend = new BlendState();
    }

    public class DepthStencilState
    {
        public bool DepthBufferEnable = true, DepthBufferWriteEnable = true;

        public static readonly DepthStencilState Default = new DepthStencilState();
    }

    public class RasterizerState
    {
        public CullMode CullMode;
        public FillMode FillMode;
    }

    public class SamplerState
    {
        public static readonly SamplerState LinearWrap = new SamplerState();
    }
}
