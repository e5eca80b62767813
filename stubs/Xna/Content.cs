// Stand-in for XNA 4.0 content loading and sound: assets are read from files under the root folder
// by name with any extension; sounds play nowhere, because there is no audio device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentLoadException : Exception
    {
        public ContentLoadException(string message) : base(message)
        {
        }
    }

    public class ContentManager
    {
        public string RootDirectory = "";
        Dictionary<string, object> loaded = new Dictionary<string, object>();

        /// <summary>
        /// The same name gives the same object. PNG for Texture2D, a .spritefont XML (FontName, Size)
        /// for SpriteFont, WAV for SoundEffect, and for Model a placeholder file that stands for one
        /// mesh with one BasicEffect.
        /// </summary>
        public T Load<T>(string assetName)
        {
            object asset;
            if (!loaded.TryGetValue(assetName, out asset))
            {
                string path = Path.Combine(RootDirectory, assetName);
                string[] files = Directory.Exists(Path.GetDirectoryName(path))
                    ? Directory.GetFiles(Path.GetDirectoryName(path), Path.GetFileName(path) + ".*") : new string[0];
                if (files.Length == 0)
                    throw new ContentLoadException("Error loading \"" + assetName + "\". File not found.");
                asset = read(typeof(T), files[0]);
                loaded[assetName] = asset;
            }
            return (T)asset;
        }

        static object read(Type type, string file)
        {
            if (type == typeof(Texture2D))
                return new Texture2D(new System.Drawing.Bitmap(file));
            if (type == typeof(SpriteFont))
            {
                XmlDocument xml = new XmlDocument();
                xml.Load(file);
                return new SpriteFont(new System.Drawing.Font(xml.SelectSingleNode("//FontName").InnerText,
                    float.Parse(xml.SelectSingleNode("//Size").InnerText, System.Globalization.CultureInfo.InvariantCulture)));
            }
            if (type == typeof(SoundEffect))
                return new SoundEffect();
            if (type == typeof(Model))
            {
                ModelMesh mesh = new ModelMesh();
                mesh.Effects.Add(new BasicEffect(null));
                Model model = new Model();
                model.Meshes.Add(mesh);
                return model;
            }
            throw new ContentLoadException("Cannot load " + file + " as " + type.Name);
        }
    }
}

namespace Microsoft.Xna.Framework.Audio
{
    public class SoundEffect
    {
        internal SoundEffect()
        {
        }

        public bool Play(float volume, float pitch, float pan)
        {
            return true;
        }
    }
}
