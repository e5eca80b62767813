// Stand-in for XNA 4.0: the vectors, matrices, colours and rectangles the game calls.
using System;

namespace Microsoft.Xna.Framework
{
    public struct Vector2
    {
        public float X, Y;

        public Vector2(float x, float y)
        {
            X = x;
            Y = y;
        }
    }

    public struct Vector3
    {
        public float X, Y, Z;

        public Vector3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public static Vector3 Zero { get { return new Vector3(); } }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }
    }

    public static class MathHelper
    {
        public const float Pi = (float)Math.PI;
        public const float PiOver4 = (float)(Math.PI / 4);
    }

    /// <summary>
    /// Row-vector 4x4 matrix, as in XNA: a point is transformed by v * M, so A * B applies A first.
    /// </summary>
    public struct Matrix
    {
        /// <summary>
        /// Row by row; null in default(Matrix), which is all zeros as in XNA.
        /// </summary>
        float[] m;

        Matrix(float[] values)
        {
            m = values;
        }

        public static Matrix Identity
        {
            get { return CreateScale(1); }
        }

        public static Matrix CreateScale(float scale)
        {
            return CreateScale(scale, scale, scale);
        }

        public static Matrix CreateScale(float x, float y, float z)
        {
            return new Matrix(new float[] { x, 0, 0, 0, 0, y, 0, 0, 0, 0, z, 0, 0, 0, 0, 1 });
        }

        public static Matrix CreateTranslation(Vector3 position)
        {
            return CreateTranslation(position.X, position.Y, position.Z);
        }

        public static Matrix CreateTranslation(float x, float y, float z)
        {
            return new Matrix(new float[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, x, y, z, 1 });
        }

        public static Matrix CreateRotationZ(float radians)
        {
            return CreateFromAxisAngle(new Vector3(0, 0, 1), radians);
        }

        /// <summary>
        /// The axis is taken as a unit vector.
        /// </summary>
        public static Matrix CreateFromAxisAngle(Vector3 axis, float angle)
        {
            float x = axis.X, y = axis.Y, z = axis.Z;
            float s = (float)Math.Sin(angle), c = (float)Math.Cos(angle), t = 1 - c;
            return new Matrix(new float[] {
                t * x * x + c,     t * x * y + s * z, t * x * z - s * y, 0,
                t * x * y - s * z, t * y * y + c,     t * y * z + s * x, 0,
                t * x * z + s * y, t * y * z - s * x, t * z * z + c,     0,
                0, 0, 0, 1 });
        }

        /// <summary>
        /// No argument is checked in this stub, unlike XNA, which throws
        /// ArgumentOutOfRangeException when the field of view is not between 0 and pi or a plane
        /// distance is not positive, and throws when the near plane is not nearer than the far one.
        /// </summary>
        public static Matrix CreatePerspectiveFieldOfView(float fieldOfView, float aspectRatio, float nearPlane, float farPlane)
        {
            float yScale = 1 / (float)Math.Tan(fieldOfView / 2);
            float depth = nearPlane - farPlane;
            return new Matrix(new float[] {
                yScale / aspectRatio, 0, 0, 0,
                0, yScale, 0, 0,
                0, 0, farPlane / depth, -1,
                0, 0, nearPlane * farPlane / depth, 0 });
        }

        public static Matrix operator *(Matrix a, Matrix b)
        {
            float[] r = new float[16], x = a.m ?? new float[16], y = b.m ?? new float[16];
            for (int row = 0; row < 4; row++)
                for (int col = 0; col < 4; col++)
                    for (int k = 0; k < 4; k++)
                        r[row * 4 + col] += x[row * 4 + k] * y[k * 4 + col];
            return new Matrix(r);
        }
    }

    public struct Color
    {
        public byte R, G, B, A;

        Color(System.Drawing.Color c)
        {
            R = c.R;
            G = c.G;
            B = c.B;
            A = c.A;
        }

        public static Color Black { get { return new Color(System.Drawing.Color.Black); } }
        public static Color Blue { get { return new Color(System.Drawing.Color.Blue); } }
        public static Color CornflowerBlue { get { return new Color(System.Drawing.Color.CornflowerBlue); } }
        public static Color DarkGoldenrod { get { return new Color(System.Drawing.Color.DarkGoldenrod); } }
        public static Color DarkGreen { get { return new Color(System.Drawing.Color.DarkGreen); } }
        public static Color DarkRed { get { return new Color(System.Drawing.Color.DarkRed); } }
        public static Color Gray { get { return new Color(System.Drawing.Color.Gray); } }
        public static Color Green { get { return new Color(System.Drawing.Color.Green); } }
        public static Color LightGreen { get { return new Color(System.Drawing.Color.LightGreen); } }
        public static Color Pink { get { return new Color(System.Drawing.Color.Pink); } }
        public static Color Red { get { return new Color(System.Drawing.Color.Red); } }
        public static Color White { get { return new Color(System.Drawing.Color.White); } }

        internal System.Drawing.Color ToDrawing()
        {
            return System.Drawing.Color.FromArgb(A, R, G, B);
        }
    }

    public struct Rectangle
    {
        public int X, Y, Width, Height;

        public Rectangle(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public int Left { get { return X; } }
        public int Right { get { return X + Width; } }
        public int Top { get { return Y; } }
        public int Bottom { get { return Y + Height; } }
    }
}
