// Stand-in for the XNA 4.0 framework, which no registry serves for .NET Framework 4.8: the game
// loop, written from the WelriTra files that call it. It runs on the Windows Forms message loop.
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework
{
    /// <summary>
    /// Creates the device, initializes, then calls Update and Draw about 60 times a second until
    /// Exit.
    /// </summary>
    public class Game
    {
        internal GraphicsDeviceManager xGraphicsManager;
        private ApplicationContext xLoop;
        private bool bExiting = false;

        public ContentManager Content { get; private set; }
        public GameWindow Window { get; private set; }
        public bool IsMouseVisible { get; set; }

        public GraphicsDevice GraphicsDevice
        {
            get { return xGraphicsManager.GraphicsDevice; }
        }

        /// <summary>
        /// True while one of the program's windows has the focus.
        /// </summary>
        public bool IsActive
        {
            get { return Form.ActiveForm != null; }
        }

        public Game()
        {
            Content = new ContentManager(new ServiceContainer(), "");
            Window = new GameWindow();
        }

        protected virtual void Initialize()
        {
            LoadContent();
        }

        protected virtual void LoadContent()
        {
        }

        protected virtual void UnloadContent()
        {
        }

        protected virtual void Update(GameTime gameTime)
        {
        }

        protected virtual void Draw(GameTime gameTime)
        {
        }

        public void Run()
        {
            xGraphicsManager.CreateDevice();
            Initialize();

            Timer xTimer = new Timer();
            xTimer.Interval = 16;
            xTimer.Tick += delegate
            {
                GameTime xTime = new GameTime();
                Update(xTime);
                Draw(xTime);
                GraphicsDevice.Present();
            };
            xTimer.Start();

            xLoop = new ApplicationContext();
            if (!bExiting)
                Application.Run(xLoop);

            xTimer.Dispose();
            UnloadContent();
        }

        public void Exit()
        {
            bExiting = true;
            if (xLoop != null)
                xLoop.ExitThread();
        }
    }

    /// <summary>
    /// The game's own window: a form that is never shown, since the game draws into a control of
    /// another window.
    /// </summary>
    public class GameWindow
    {
        private Form xForm = new Form();

        public IntPtr Handle
        {
            get { return xForm.Handle; }
        }
    }

    public class GraphicsDeviceManager
    {
        private Game xGame;

        public int PreferredBackBufferWidth { get; set; }
        public int PreferredBackBufferHeight { get; set; }
        public bool IsFullScreen { get; set; }
        public GraphicsDevice GraphicsDevice { get; private set; }

        /// <summary>
        /// Raised before the device is created, so the game can change its settings, such as the
        /// window it presents to.
        /// </summary>
        public event EventHandler<PreparingDeviceSettingsEventArgs> PreparingDeviceSettings;

        public GraphicsDeviceManager(Game game)
        {
            xGame = game;
            xGame.xGraphicsManager = this;
            PreferredBackBufferWidth = 800;
            PreferredBackBufferHeight = 480;
        }

        internal void CreateDevice()
        {
            PresentationParameters xParameters = new PresentationParameters();
            xParameters.DeviceWindowHandle = xGame.Window.Handle;
            GraphicsDeviceInformation xInformation = new GraphicsDeviceInformation();
            xInformation.PresentationParameters = xParameters;
            if (PreparingDeviceSettings != null)
                PreparingDeviceSettings(this, new PreparingDeviceSettingsEventArgs(xInformation));

            GraphicsDevice = new GraphicsDevice(xParameters);
            ApplyChanges();
        }

        /// <summary>
        /// Gives the device a back buffer of the preferred size.
        /// </summary>
        public void ApplyChanges()
        {
            if (GraphicsDevice != null)
                GraphicsDevice.ResizeBackBuffer(PreferredBackBufferWidth, PreferredBackBufferHeight);
        }
    }

    public class GraphicsDeviceInformation
    {
        public PresentationParameters PresentationParameters { get; set; }
    }

    public class PreparingDeviceSettingsEventArgs : EventArgs
    {
        public GraphicsDeviceInformation GraphicsDeviceInformation { get; private set; }

        public PreparingDeviceSettingsEventArgs(GraphicsDeviceInformation xInformation)
        {
            GraphicsDeviceInformation = xInformation;
        }
    }
}
