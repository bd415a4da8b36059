// Stand-in for the XNA 4.0 framework, which no registry serves for .NET Framework 4.8: loads the
// program's content from plain files under its Content folder, written from the WelriTra files
// that call it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Content
{
    /// <summary>
    /// Loads each asset once, from RootDirectory beside the exe: a SpriteFont from
    /// name.spritefont (an XNA font description), a Texture2D from name.png.
    /// </summary>
    public class ContentManager
    {
        private Dictionary<string, object> dxLoaded = new Dictionary<string, object>();

        public string RootDirectory { get; set; }
        public IServiceProvider ServiceProvider { get; private set; }

        public ContentManager(IServiceProvider serviceProvider, string rootDirectory)
        {
            ServiceProvider = serviceProvider;
            RootDirectory = rootDirectory;
        }

        public T Load<T>(string assetName)
        {
            object xAsset;
            if (!dxLoaded.TryGetValue(assetName, out xAsset))
            {
                string sPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, RootDirectory, assetName);
                if (typeof(T) == typeof(SpriteFont))
                    xAsset = LoadFont(sPath + ".spritefont");
                else if (typeof(T) == typeof(Texture2D))
                {
                    using (Bitmap bmpFile = new Bitmap(sPath + ".png"))
                        xAsset = new Texture2D(new Bitmap(bmpFile));
                }
                else
                    throw new NotSupportedException("No loader for " + typeof(T).Name);
                dxLoaded[assetName] = xAsset;
            }
            return (T)xAsset;
        }

        /// <summary>
        /// Reads FontName, Size (in points), Spacing and Style (Regular, Bold, Italic or a
        /// comma-separated mix) from the description.
        /// </summary>
        private static SpriteFont LoadFont(string sPath)
        {
            XmlDocument xDescription = new XmlDocument();
            xDescription.Load(sPath);
            string sName = xDescription.SelectSingleNode("//FontName").InnerText;
            float fSize = float.Parse(xDescription.SelectSingleNode("//Size").InnerText, System.Globalization.CultureInfo.InvariantCulture);
            float fSpacing = float.Parse(xDescription.SelectSingleNode("//Spacing").InnerText, System.Globalization.CultureInfo.InvariantCulture);
            FontStyle enStyle = (FontStyle)Enum.Parse(typeof(FontStyle), xDescription.SelectSingleNode("//Style").InnerText);

            // XNA sizes fonts in points at 96 dots per inch.
            return new SpriteFont(new Font(sName, fSize * 96 / 72, enStyle, GraphicsUnit.Pixel), fSpacing);
        }

        public void Unload()
        {
            foreach (object xAsset in dxLoaded.Values)
                ((IDisposable)xAsset).Dispose();
            dxLoaded.Clear();
        }
    }
}
