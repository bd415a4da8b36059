/*
 * Shows one line of dialogue twice inside a Windows Forms window, with the translation in the
 * upper box and the original in the lower box, each beside an optional character portrait.
 * SetMosMos is the entry point. Each text goes through ParseString, which expands library
 * references, picks player-dependent variants, replaces button tokens and wraps the text. It then
 * goes through Dialogue_Diamosasa, which strips pause markers into that box's DialogueDisplayHelp
 * delay table, and the result becomes a TextBatch. Each frame, Update steps both boxes' typewriter
 * state, a right click starts, skips or resumes that playback, and Draw renders the frames, the
 * portrait and both batches. The wrap width and the variant choices are fixed when SetMosMos runs,
 * while the portrait is looked up again on every Draw.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace WelriTra {
    /// <summary>
    /// Holds all rendering, portrait and dialogue-parsing state for the preview, and runs the XNA
    /// loop on a window handle supplied by the owning form.
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game {

        private GraphicsDeviceManager graphics;
        private SpriteBatch spriteBatch;
        /// <summary>
        /// Handle of the form control the graphics device presents into.
        /// graphics_PreparingDeviceSettings applies it when the device is created.
        /// </summary>
        private IntPtr drawSurface;
        public Texture2D txBKG, txTopStrip, txSaveFile, txSavePng, txLoadFile, txPratruta, txOriginal, txTranslation;
        /// <summary>
        /// Upper box text. Draw checks only this batch for null before rendering both, which holds
        /// because SetMosMos and _LoadFont each assign both batches together.
        /// </summary>
        public TextBatch xTargetBatch;
        public TextBatch xSourceBatch;
        /// <summary>
        /// Set to false by LoadFont("override"). While false, Draw skips the upper box text but
        /// still draws the lower box.
        /// </summary>
        public bool bRenderXNAText = true;

        /// <summary>
        /// Typewriter state for the upper box. Every SetMosMos refills its delay table through
        /// Dialogue_Diamosasa.
        /// </summary>
        public DialogueDisplayHelp xTargetDialogueDisplay = new DialogueDisplayHelp();
        public DialogueDisplayHelp xSourceDialogueDisplay = new DialogueDisplayHelp();

        public SpriteFont font;
        public Input xInput;

        /// <summary>
        /// Frames per typewriter step. DialogueDisplayHelp.Update counts one frame per call and
        /// advances one position when the count reaches this value, so 3 means 20 steps per second
        /// at 60 frames.
        /// </summary>
        public int iDelay = 3;

        //These related to portraits.
        public Dictionary<string, Dictionary<String, Texture2D>> ddsxPortraitCollection = new Dictionary<string,Dictionary<String,Texture2D>>();
        /// <summary>
        /// Key into the portrait collection. Exactly "None" hides the portrait and widens the text.
        /// Any name that is not registered, including this initial empty string, draws the Unknown
        /// portrait instead.
        /// </summary>
        public string sCurrentCharacter = "";
        /// <summary>
        /// Mood key looked up under the current character. If that character lacks the mood, Draw
        /// uses the first mood its dictionary enumerates.
        /// </summary>
        public string sCurrentMood = "";
        /// <summary>
        /// This and the gender, main-character and player-count fields below are read only by
        /// Dialogue_ParseVariables_ReplaceBlock to choose between text variants.
        /// </summary>
        public PartyComp enPartyComp = PartyComp.Mixed;
        public bool bMainIsMale = true;
        public bool bLocalIsMale = true;
        public bool bIsMainCharacter = true;
        /// <summary>
        /// Player count tested by the party options. 2 matches "2manparty", more than 2 matches
        /// "bigparty", and more than 1 enables "party", "sausagefest" and "tacofest".
        /// </summary>
        public int iPlayerAmount = 1;
        public bool bRenderCornerPressure = false;

        //Other stuff.
        public Random rand = new Random();
        public bool bDoubleZoom = false;
        /// <summary>
        /// Pending font asset name. Any non-empty value makes Update load it on the next frame and
        /// then clear it, and the value "override" turns XNA text off instead of loading.
        /// </summary>
        private string sLoadFont = "";
        public MiscTextGod xTextLibrary = new MiscTextGod();
        public List<Texture2D> ltxPlacementTextures;
        /// <summary>
        /// Separate content manager sharing Content's services. Fonts can then be unloaded on a
        /// font switch without disposing the textures and portraits loaded through Content.
        /// </summary>
        private Microsoft.Xna.Framework.Content.ContentManager fontCont;
        /// <summary>
        /// Owning form. Initialize calls its PostGameInit once content is loaded.
        /// </summary>
        public formMain gameForm;

        /// <summary>
        /// True for every character name except exactly "None", including unknown names, which draw
        /// the Unknown portrait.
        /// </summary>
        public bool bUsePortrait { get { return sCurrentCharacter != "None"; } }

        /// <summary>
        /// Only non-graphical setup happens here. The device is created later during startup and
        /// takes its target window from the PreparingDeviceSettings handler registered below.
        /// </summary>
        public Game1(IntPtr drawSurface, formMain ownerForm) {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            // The root directory is set on Content first and then passed to fontCont, so both
            // managers resolve assets from the same folder.
            fontCont = new ContentManager(Content.ServiceProvider, Content.RootDirectory);

            this.drawSurface = drawSurface;
            graphics.PreparingDeviceSettings += new EventHandler<PreparingDeviceSettingsEventArgs>(graphics_PreparingDeviceSettings);

            // XNA creates its own window. This handler keeps it hidden so output only appears on
            // the form's surface.
            System.Windows.Forms.Control.FromHandle(this.Window.Handle).VisibleChanged += new EventHandler(Game1_VisibleChanged);
            gameForm = ownerForm;
        }

        private void __InitForms() {
        }

        /// <summary>
        /// Redirects device presentation to the form control instead of the XNA window.
        /// </summary>
        void graphics_PreparingDeviceSettings(object sender, PreparingDeviceSettingsEventArgs e) {
            e.GraphicsDeviceInformation.PresentationParameters.DeviceWindowHandle = drawSurface;
        }

        /// <summary>
        /// Hiding the window raises VisibleChanged again, but the Visible check makes that second
        /// call do nothing, so it does not loop.
        /// </summary>
        void Game1_VisibleChanged(object sender, EventArgs e) {
            if (System.Windows.Forms.Control.FromHandle(this.Window.Handle).Visible == true)
                System.Windows.Forms.Control.FromHandle(this.Window.Handle).Visible = false;
        }

        /// <summary>
        /// xInput is created before base.Initialize, which in XNA calls LoadContent. PostGameInit
        /// runs last, so the form can rely on textures, portraits and the default font being
        /// loaded.
        /// </summary>
        protected override void Initialize() {
            int iWidth = 400;
            int iHeight = 400;

            // The 400 by 400 buffer fits Draw's layout, with the upper box from y 0 and the lower
            // box from y 200.
            graphics.PreferredBackBufferWidth = iWidth;
            graphics.PreferredBackBufferHeight = iHeight;
            graphics.IsFullScreen = false;
            IsMouseVisible = true;
            graphics.ApplyChanges();

            xInput = new Input();

            base.Initialize();

            //Events and shit first, then the XNA crap.
            __InitForms();

            //Now this.
            gameForm.PostGameInit();
        }

        /// <summary>
        /// Loads the font at once and also leaves the name in sLoadFont. Update therefore loads it
        /// a second time on the next frame and then clears the request.
        /// </summary>
        public void LoadFont(string sWhat) {
            sLoadFont = sWhat;
            _LoadFont();
        }

        /// <summary>
        /// Note: Do NOT call this directly! Use LoadFont instead.
        /// </summary>
        private void _LoadFont() {
            // The special name "override" keeps the current font and batches and only stops XNA
            // from drawing the upper text.
            if (sLoadFont == "override") {
                bRenderXNAText = false;
            } else {
                bRenderXNAText = true;
                // Unloading first releases every font in fontCont, including the previous one.
                // This is why fonts are not loaded through Content.
                fontCont.Unload();
                font = fontCont.Load<SpriteFont>(sLoadFont);
                // Reduces line spacing by two pixels, the same adjustment LoadContent makes to the
                // default font.
                font.LineSpacing = font.LineSpacing - 2;
                // Both batches are rebuilt from their stored original text so the layout uses the
                // new font's metrics. Both must already exist when a real font name is loaded.
                xSourceBatch = new TextBatch(font, xSourceBatch.sOriginalText, Color.White);
                xTargetBatch = new TextBatch(font, xTargetBatch.sOriginalText, Color.White);
            }
        }

        /// <summary>
        /// Allows the game to load all content.
        /// </summary>
        protected override void LoadContent() {
            spriteBatch = new SpriteBatch(GraphicsDevice);

            // The file begins with a 32-bit value that is read and discarded before the library
            // data. Any exception, such as a missing file or bad data, leaves an empty library, so
            // library references then resolve to "(BAD ID)".
            try {
                using (FileStream fsRead = new FileStream("TranslatedTexts.vtf", FileMode.Open, FileAccess.Read)) {
                    using (BinaryReader r = new BinaryReader(fsRead)) {
                        r.ReadInt32();
                        xTextLibrary = MiscTextGod.Read(r);
                        r.Close();
                    }
                }
            } catch {
                xTextLibrary = new MiscTextGod();
            }
            // The default font is loaded through fontCont, so a later LoadFont can unload it.
            font = fontCont.Load<SpriteFont>("roman");
            font.LineSpacing = font.LineSpacing - 2;
            txTopStrip = Content.Load<Texture2D>("Topstrip");
            txSaveFile = Content.Load<Texture2D>("TopStrip/Save_file");
            txLoadFile = Content.Load<Texture2D>("TopStrip/Load_file");
            txSavePng = Content.Load<Texture2D>("TopStrip/Save_png");
            txPratruta = Content.Load<Texture2D>("Pratruta");
            txOriginal = Content.Load<Texture2D>("original");
            txTranslation = Content.Load<Texture2D>("translation");

            //Load the portraits.
            LoadPortrait("Bag", "Neutral", "Portraits/Bag/default");
            // Each call registers one mood texture for one character. Mood names are plain
            // dictionary keys, so a caller must use the exact spelling registered here ("Neutral"
            // for most, "Default" for the later groups) or Draw falls back to another mood.
            LoadPortrait("Bag", "Aggressed", "Portraits/Bag/aggressed");
            LoadPortrait("Bag", "Angry", "Portraits/Bag/angry");
            LoadPortrait("Bag", "Annoyed", "Portraits/Bag/annoyed");
            LoadPortrait("Bag", "Entranced", "Portraits/Bag/entranced");
            LoadPortrait("Bag", "Laughing", "Portraits/Bag/laughing");
            LoadPortrait("Bag", "Smug", "Portraits/Bag/smug");
            LoadPortrait("Bag", "Despair", "Portraits/Bag/koala");

            LoadPortrait("Freddy", "Neutral", "Portraits/BlackFerrets/Freddy");
            LoadPortrait("Freddy", "Threatening", "Portraits/BlackFerrets/Freddy_handusthebag");
            LoadPortrait("Freddy", "Amazed", "Portraits/BlackFerrets/Freddy_talkingbag");
            LoadPortrait("Freddy", "Surprised", "Portraits/BlackFerrets/Freddy_whaa");

            LoadPortrait("Teddy", "Neutral", "Portraits/BlackFerrets/Teddy");
            LoadPortrait("Teddy", "Threatening", "Portraits/BlackFerrets/Teddy_bagorlife");
            LoadPortrait("Teddy", "Amazed", "Portraits/BlackFerrets/Teddy_worthafortune");
            LoadPortrait("Teddy", "Surprised", "Portraits/BlackFerrets/Teddy_huh");

            LoadPortrait("Vilya", "Neutral", "Portraits/BlackFerrets/Vil_default");
            LoadPortrait("Vilya", "Surprised", "Portraits/BlackFerrets/Vil_impossible");
            LoadPortrait("Vilya", "Smug", "Portraits/BlackFerrets/Vil_noonebutme");
            LoadPortrait("Vilya", "Sigh", "Portraits/BlackFerrets/Vil_sigh");
            LoadPortrait("Vilya", "Angry", "Portraits/BlackFerrets/Vil_uselessfools");

            LoadPortrait("Dad", "Neutral", "Portraits/Dad/default");
            LoadPortrait("Dad", "Laugh", "Portraits/Dad/laugh");
            LoadPortrait("Dad", "Sad", "Portraits/Dad/sad");
            LoadPortrait("Dad", "Serious", "Portraits/Dad/serious");

            LoadPortrait("Mr Plott", "Neutral", "Portraits/Evergrind City/Commentator/Default");
            LoadPortrait("Mr Plott", "Happy", "Portraits/Evergrind City/Commentator/happy");
            LoadPortrait("Mr Plott", "Happy2", "Portraits/Evergrind City/Commentator/happy2");
            LoadPortrait("Mr Plott", "OMG", "Portraits/Evergrind City/Commentator/omg");
            LoadPortrait("Mr Plott", "OMG2", "Portraits/Evergrind City/Commentator/omg2");
            LoadPortrait("Mr Plott", "Smug", "Portraits/Evergrind City/Commentator/smug");
            LoadPortrait("Mr Plott", "Surprised", "Portraits/Evergrind City/Commentator/surprised");
            LoadPortrait("Mr Plott", "Surprised2", "Portraits/Evergrind City/Commentator/surprised2");
            LoadPortrait("Mr Plott", "Wink", "Portraits/Evergrind City/Commentator/wink");

            LoadPortrait("Mrs. Pidgy", "Neutral", "Portraits/Evergrind City/Granny/Granny01");
            LoadPortrait("Mrs. Pidgy", "Sad", "Portraits/Evergrind City/Granny/Granny01_b");

            LoadPortrait("Lin Mei", "Neutral", "Portraits/Evergrind City/Lin Mei (ninjan)/default");
            LoadPortrait("Lin Mei", "Sick", "Portraits/Evergrind City/Lin Mei (ninjan)/sick");
            LoadPortrait("Lin Mei", "SickHungry", "Portraits/Evergrind City/Lin Mei (ninjan)/sickhungry");
            LoadPortrait("Lin Mei", "Annoyed", "Portraits/Evergrind City/Lin Mei (ninjan)/sur");
            LoadPortrait("Lin Mei", "Annoyed2", "Portraits/Evergrind City/Lin Mei (ninjan)/sur2");
            LoadPortrait("Lin Mei", "Unhappy", "Portraits/Evergrind City/Lin Mei (ninjan)/unhappy");

            LoadPortrait("Luke", "Neutral", "Portraits/Evergrind City/Luke/default");
            LoadPortrait("Luke", "Happy", "Portraits/Evergrind City/Luke/happy");
            LoadPortrait("Luke", "Serious", "Portraits/Evergrind City/Luke/serious");
            LoadPortrait("Luke", "Despair", "Portraits/Evergrind City/Luke/puzzles");

            LoadPortrait("Marino", "Neutral", "Portraits/Evergrind City/Marino/smirk");
            LoadPortrait("Marino", "Black", "Portraits/Evergrind City/Marino/blakki");
            LoadPortrait("Marino", "Annoyed", "Portraits/Evergrind City/Marino/annoyed");
            LoadPortrait("Marino", "Evil Laugh", "Portraits/Evergrind City/Marino/evillaugh");
            LoadPortrait("Marino", "Grumpy", "Portraits/Evergrind City/Marino/grumpy");

            LoadPortrait("Quinton", "Neutral", "Portraits/Evergrind City/Quinton the Quest Master/default");
            LoadPortrait("Quinton", "Happy", "Portraits/Evergrind City/Quinton the Quest Master/happy");

            LoadPortrait("Ledge", "Neutral", "Portraits/Evergrind City/Collectors/ledge");
            LoadPortrait("Miranda", "Neutral", "Portraits/Evergrind City/Collectors/reading");

            LoadPortrait("Receptionist", "Neutral", "Portraits/Evergrind City/Receptionist/Default");
            LoadPortrait("Receptionist", "Objecting", "Portraits/Evergrind City/Receptionist/please");
            LoadPortrait("Receptionist", "Sad", "Portraits/Evergrind City/Receptionist/yessir");

            LoadPortrait("Morgan", "Neutral", "Portraits/Evergrind City/Tanken/default");

            LoadPortrait("Remedi", "Neutral", "Portraits/Evergrind City/Randoms/alchemist_default");
            LoadPortrait("Remedi", "Euphoric", "Portraits/Evergrind City/Randoms/alchemist_lyrisk");
            LoadPortrait("Remedi", "Happy", "Portraits/Evergrind City/Randoms/alchemist_splendid");
            LoadPortrait("Remedi", "Annoyed", "Portraits/Evergrind City/Randoms/alchemist_sur");
            LoadPortrait("Bella", "Neutral", "Portraits/Evergrind City/Randoms/bella_default");
            LoadPortrait("Bella", "Gross", "Portraits/Evergrind City/Randoms/bella_gross");
            LoadPortrait("Bella", "Happy", "Portraits/Evergrind City/Randoms/bella_happy");
            LoadPortrait("Bella", "Sad", "Portraits/Evergrind City/Randoms/bella_sad");
            LoadPortrait("Bella", "Surprised", "Portraits/Evergrind City/Randoms/bella_surprised");
            LoadPortrait("Biggs", "Neutral", "Portraits/Evergrind City/Randoms/biggs_default");
            LoadPortrait("Bikke", "Neutral", "Portraits/Evergrind City/Randoms/bikke_default");
            LoadPortrait("Smith", "Neutral", "Portraits/Evergrind City/Randoms/blacksmithdad_default");
            LoadPortrait("Wyl", "Neutral", "Portraits/Evergrind City/Randoms/blacksmithyoung_default");
            LoadPortrait("Anne", "Neutral", "Portraits/Evergrind City/Randoms/blacksmithold_default");
            LoadPortrait("Belmont", "Neutral", "Portraits/Evergrind City/Randoms/cafeguy_default");
            LoadPortrait("Carpenter", "Neutral", "Portraits/Evergrind City/Randoms/carpenter_default");
            LoadPortrait("Samly", "Neutral", "Portraits/Evergrind City/Randoms/dollcollector_default");
            LoadPortrait("Edward", "Neutral", "Portraits/Evergrind City/Randoms/Edward_default");
            LoadPortrait("Edward", "Worried", "Portraits/Evergrind City/Randoms/Edward_terrible");
            LoadPortrait("Ichi", "Neutral", "Portraits/Evergrind City/Randoms/fightguy01_default");
            LoadPortrait("Ni", "Neutral", "Portraits/Evergrind City/Randoms/fightguy02_default");
            LoadPortrait("San", "Neutral", "Portraits/Evergrind City/Randoms/fightguy03_default");
            LoadPortrait("Ryu", "Neutral", "Portraits/Evergrind City/Randoms/fightguy04_default");
            LoadPortrait("Master Ji", "Neutral", "Portraits/Evergrind City/Randoms/fightmaster_default");
            LoadPortrait("Haddock", "Neutral", "Portraits/Evergrind City/Randoms/fishingdad_default");
            LoadPortrait("Rudd", "Neutral", "Portraits/Evergrind City/Randoms/fishingguy01_default");
            LoadPortrait("Luigi", "Neutral", "Portraits/Evergrind City/Randoms/gardener_default");
            LoadPortrait("Griddle", "Neutral", "Portraits/Evergrind City/Randoms/griddle_default");
            LoadPortrait("Guard", "Neutral", "Portraits/Evergrind City/Randoms/guard_default");
            LoadPortrait("Astrid", "Neutral", "Portraits/Evergrind City/Randoms/hag_default");
            LoadPortrait("Harry", "Neutral", "Portraits/Evergrind City/Randoms/harry_default");
            LoadPortrait("Mr Fabulous", "Neutral", "Portraits/Evergrind City/Randoms/hatshop_owner");
            LoadPortrait("Paige", "Neutral", "Portraits/Evergrind City/Randoms/librarian_default");
            LoadPortrait("Shady Merchant", "Neutral", "Portraits/Evergrind City/Randoms/merchant");
            LoadPortrait("Emily", "Neutral", "Portraits/Evergrind City/Randoms/mom_default");
            LoadPortrait("Mumrik", "Neutral", "Portraits/Evergrind City/Randoms/mumrik_default");
            LoadPortrait("Red", "Neutral", "Portraits/Evergrind City/Randoms/redhead_default");
            LoadPortrait("Sally", "Neutral", "Portraits/Evergrind City/Randoms/Sally_default");
            LoadPortrait("Tim", "Neutral", "Portraits/Evergrind City/Randoms/schoolboy01_default");
            LoadPortrait("Nicodemus", "Neutral", "Portraits/Evergrind City/Randoms/schoolboy02_default");
            LoadPortrait("Nicodemus", "Sad", "Portraits/Evergrind City/Randoms/schoolboy02_sad");
            LoadPortrait("Pernilla", "Neutral", "Portraits/Evergrind City/Randoms/schoolgirl01_default");
            LoadPortrait("Pernilla", "Sad", "Portraits/Evergrind City/Randoms/schoolgirl01_sad");
            LoadPortrait("Albertina", "Neutral", "Portraits/Evergrind City/Randoms/schoolgirl02_default");
            LoadPortrait("Simon", "Neutral", "Portraits/Evergrind City/Randoms/simon_default");
            LoadPortrait("Bragg", "Neutral", "Portraits/Evergrind City/Randoms/smugface_default");
            LoadPortrait("Silvia", "Neutral", "Portraits/Evergrind City/Randoms/snobb_gammal");
            LoadPortrait("Madeleine", "Neutral", "Portraits/Evergrind City/Randoms/snobb_ung");
            LoadPortrait("Francisco", "Neutral", "Portraits/Evergrind City/Randoms/stylist_default");
            LoadPortrait("Teacher", "Neutral", "Portraits/Evergrind City/Randoms/teacher_default");
            LoadPortrait("Stella", "Neutral", "Portraits/Evergrind City/Randoms/waitress01_default");
            LoadPortrait("Loretta", "Neutral", "Portraits/Evergrind City/Randoms/waitress02_default");
            LoadPortrait("Wedge", "Neutral", "Portraits/Evergrind City/Randoms/wedge_default");

            LoadPortrait("Chika", "Neutral", "Portraits/Fields/farmer_chickengirl");
            LoadPortrait("Clint", "Neutral", "Portraits/Fields/farmer_cowboy");
            LoadPortrait("Oak", "Neutral", "Portraits/Fields/farmer_oak");
            LoadPortrait("Robin", "Neutral", "Portraits/Fields/robinhood");

            LoadPortrait("Candy", "Neutral", "Portraits/Halloween/Candy");
            LoadPortrait("Mystery", "Neutral", "Portraits/Halloween/hoodie");
            LoadPortrait("Scarie", "Neutral", "Portraits/Halloween/scary");
            LoadPortrait("Treat", "Neutral", "Portraits/Halloween/Treat");
            LoadPortrait("Trick", "Neutral", "Portraits/Halloween/Trick");

            LoadPortrait("Phaseman", "Neutral", "Portraits/Enemies/phaseman");

            LoadPortrait("Jonathan", "Neutral", "Portraits/Townpeople/boy01");
            LoadPortrait("Jonathan", "Ill", "Portraits/Townpeople/boy01_ill");
            LoadPortrait("Nysbruden", "Neutral", "Portraits/Townpeople/girl01");
            LoadPortrait("Nysbruden", "Happy", "Portraits/Townpeople/girl01_glad");
            LoadPortrait("Nysbruden", "Annoyed", "Portraits/Townpeople/girl01_sur");
            LoadPortrait("Grampa Joe", "Neutral", "Portraits/Townpeople/grandpa01");
            LoadPortrait("Uncle Vev", "Neutral", "Portraits/Townpeople/pappavev");

            LoadPortrait("Ms Broomie", "Neutral", "Portraits/Townpeople/woman01");
            LoadPortrait("Mrs Wourie", "Neutral", "Portraits/Townpeople/woman02");
            LoadPortrait("Mrs Wourie", "Worried", "Portraits/Townpeople/woman02_worried");

            LoadPortrait("Amulet", "Neutral", "Portraits/Enemies/amulet");
            // This reuses the asset already registered for "Mystery". XNA's ContentManager caches
            // by asset name, so both keys hold the same Texture2D instance.
            LoadPortrait("Adam Maze", "Neutral", "Portraits/Halloween/hoodie");

            LoadPortrait("Roger Lyke", "Neutral", "Portraits/Roguelike/mayor_poor");
            LoadPortrait("Roger Lyke", "Medium", "Portraits/Roguelike/mayor_medium");
            LoadPortrait("Roger Lyke", "Rich", "Portraits/Roguelike/mayor_rich");

            LoadPortrait("Katarina", "Neutral", "Portraits/Evergrind City/Randoms/stonecutter");
            LoadPortrait("Nurse", "Neutral", "Portraits/Roguelike/nursieman");

            LoadPortrait("Oldman", "Neutral", "Portraits/Dad/Oldman/default");
            LoadPortrait("Oldman", "Laugh", "Portraits/Dad/Oldman/laugh");
            LoadPortrait("Oldman", "Serious", "Portraits/Dad/Oldman/serious");

            // Naniva uses the same assets as "Spring Elder" below, with identical mood keys, so
            // either name shows the same portraits.
            LoadPortrait("Naniva", "Default", "Portraits/Snowland/fae_elderspring");
            LoadPortrait("Naniva", "Happy", "Portraits/Snowland/fae_elderspring_happy");
            LoadPortrait("Naniva", "Black", "Portraits/Snowland/fae_elderspring_black");
            LoadPortrait("Naniva", "Angry", "Portraits/Snowland/fae_elderspring_sour");
            LoadPortrait("Naniva", "Crying", "Portraits/Snowland/fae_elderspring_crying");
            LoadPortrait("Naniva", "Crying2", "Portraits/Snowland/fae_elderspring_crying2");
            LoadPortrait("Naniva", "Jeepers", "Portraits/Snowland/fae_elderspring_jeepers");
            LoadPortrait("Naniva", "Mad", "Portraits/Snowland/fae_elderspring_mad");
            LoadPortrait("Naniva", "Demanding", "Portraits/Snowland/fae_elderspring_musthelp");
            LoadPortrait("Naniva", "Sad", "Portraits/Snowland/fae_elderspring_sad");
            LoadPortrait("Naniva", "Sad2", "Portraits/Snowland/fae_elderspring_sadv2");
            LoadPortrait("Naniva", "ThinkSo", "Portraits/Snowland/fae_elderspring_thinkso");
            LoadPortrait("Naniva", "Yelling", "Portraits/Snowland/fae_elderspring_STOP");

            LoadPortrait("Spring Elder", "Default", "Portraits/Snowland/fae_elderspring");
            LoadPortrait("Spring Elder", "Happy", "Portraits/Snowland/fae_elderspring_happy");
            LoadPortrait("Spring Elder", "Black", "Portraits/Snowland/fae_elderspring_black");
            LoadPortrait("Spring Elder", "Angry", "Portraits/Snowland/fae_elderspring_sour");
            LoadPortrait("Spring Elder", "Crying", "Portraits/Snowland/fae_elderspring_crying");
            LoadPortrait("Spring Elder", "Crying2", "Portraits/Snowland/fae_elderspring_crying2");
            LoadPortrait("Spring Elder", "Jeepers", "Portraits/Snowland/fae_elderspring_jeepers");
            LoadPortrait("Spring Elder", "Mad", "Portraits/Snowland/fae_elderspring_mad");
            LoadPortrait("Spring Elder", "Demanding", "Portraits/Snowland/fae_elderspring_musthelp");
            LoadPortrait("Spring Elder", "Sad", "Portraits/Snowland/fae_elderspring_sad");
            LoadPortrait("Spring Elder", "Sad2", "Portraits/Snowland/fae_elderspring_sadv2");
            LoadPortrait("Spring Elder", "ThinkSo", "Portraits/Snowland/fae_elderspring_thinkso");
            LoadPortrait("Spring Elder", "Yelling", "Portraits/Snowland/fae_elderspring_STOP");
  
            LoadPortrait("Autumn Elder", "Default", "Portraits/Snowland/fae_elderautumn");
            LoadPortrait("Autumn Elder", "Possessed", "Portraits/Snowland/fae_elderautumn_possessed");
            LoadPortrait("Autumn Elder", "Serious", "Portraits/Snowland/fae_elderautumn_serious");
            LoadPortrait("Autumn Elder", "Upset", "Portraits/Snowland/fae_elderautumn_upset");
  
            LoadPortrait("Winter Elder", "Default", "Portraits/Snowland/fae_elderwinter");
            LoadPortrait("Winter Elder", "EvilSmile", "Portraits/Snowland/fae_elderwinter_evilsmile"); 
            LoadPortrait("Winter Elder", "EvilBigSmile", "Portraits/Snowland/fae_elderwinter_evilsmilebigger"); 
            LoadPortrait("Winter Elder", "Madness", "Portraits/Snowland/fae_elderwinter_episkondska"); 
            LoadPortrait("Winter Elder", "EvilLaugh", "Portraits/Snowland/fae_elderwinter_evillaugh"); 
            LoadPortrait("Winter Elder", "Defeated", "Portraits/Snowland/fae_elderwinter_filthyhuman"); 
            LoadPortrait("Winter Elder", "Annoyed", "Portraits/Snowland/fae_elderwinter_howdidyou"); 
            LoadPortrait("Winter Elder", "Serious", "Portraits/Snowland/fae_elderwinter_underestimated");
            LoadPortrait("Winter Elder", "Horrified", "Portraits/Snowland/fae_elderwinter_naniva"); 
            
            LoadPortrait("Winter Elder", "Defeated01", "Portraits/Snowland/fae_elderwinter_normal01"); 
            LoadPortrait("Winter Elder", "Defeated02", "Portraits/Snowland/fae_elderwinter_normal02"); 
            LoadPortrait("Winter Elder", "Defeated03", "Portraits/Snowland/fae_elderwinter_normal03"); 
            LoadPortrait("Winter Elder", "Defeated04", "Portraits/Snowland/fae_elderwinter_normal04"); 
            
            LoadPortrait("Summer Elder", "Default", "Portraits/Snowland/fae_eldersummer"); 
            LoadPortrait("Summer Elder", "Serious", "Portraits/Snowland/fae_eldersummer_serious"); 
            LoadPortrait("Summer Elder", "Possessed", "Portraits/Snowland/fae_eldersummer_possessed"); 
          

            LoadPortrait("AutumnFae (Male)", "Default", "Portraits/Snowland/fae_autumnMdefault");
            LoadPortrait("AutumnFae (Male)", "Scared", "Portraits/Snowland/fae_autumnMupset");
            LoadPortrait("AutumnFae (Male)", "Terrified", "Portraits/Snowland/fae_autumnMupset2");

            LoadPortrait("Winato", "Default", "Portraits/Snowland/fae_winterm");
            LoadPortrait("Winato", "Solemn", "Portraits/Snowland/fae_winterm_eyesclose");
            LoadPortrait("Winato", "Happy", "Portraits/Snowland/fae_winterm_happy");
            LoadPortrait("Winato", "Smile", "Portraits/Snowland/fae_winterm_smile");

            LoadPortrait("Mesido", "Default", "Portraits/Snowland/fae_summerM");  
            LoadPortrait("Mesido", "Defiant", "Portraits/Snowland/fae_summerM_hmpf");
            LoadPortrait("Mesido", "Surprised", "Portraits/Snowland/fae_summerM_surprised");
            
            
            LoadPortrait("Nanana", "Default", "Portraits/Snowland/fae_springf"); 
            LoadPortrait("Lalala", "Default", "Portraits/Snowland/fae_winterf"); 
            LoadPortrait("Dadida", "Default", "Portraits/Snowland/fae_autumnM2");


            LoadPortrait("Gauntlet Artifact","Neutral", "Portraits/Enemies/handsken");
            LoadPortrait("GrandMaster","Default","Portraits/Evergrind City/Collectors/master");
            LoadPortrait("Bob","Default","Portraits/Evergrind City/Collectors/scientist2");
            LoadPortrait("Kim","Default","Portraits/Evergrind City/Collectors/scientist1");
            LoadPortrait("Matt","Default","Portraits/Evergrind City/Collectors/scientist3");
            LoadPortrait("Linn","Default","Portraits/Evergrind City/Collectors/scientist4");

            LoadPortrait( "Santa", "Default", "Portraits/Snowland/santa"); 
            LoadPortrait( "Santa", "Happy", "Portraits/Snowland/santa_happy"); 
            LoadPortrait( "Mrs. Claus", "Default", "Portraits/Snowland/santawife"); 
            LoadPortrait("MiniSanta","Default", "Portraits/Snowland/santamini");
            LoadPortrait("MiniSanta","Sneaky", "Portraits/Snowland/santamini_lurig");
            LoadPortrait("MiniSanta","Proud", "Portraits/Snowland/santamini_mallig");
            LoadPortrait("MiniSanta","Sad", "Portraits/Snowland/santamini_sad"); 
            LoadPortrait("MiniSanta","Sur", "Portraits/Snowland/santamini_sur");
            LoadPortrait("Anita","Default", "Portraits/Snowland/poormom"); 
            LoadPortrait("Anders","Default", "Portraits/Snowland/poordad");
            LoadPortrait( "Muffin", "Default", "Portraits/Snowland/cupcakeboy"); 
            LoadPortrait( "Muffin", "EvilLaugh", "Portraits/Snowland/cupcakeboy_evillaugh"); 
            LoadPortrait( "Muffin", "EvilSmile", "Portraits/Snowland/cupcakeboy_evilsmile"); 
            LoadPortrait( "Muffin", "OhWell", "Portraits/Snowland/cupcakeboy_ohwell"); 
            LoadPortrait( "Muffin", "Sur1", "Portraits/Snowland/cupcakeboy_sur1"); 
            LoadPortrait( "Muffin", "Sur2", "Portraits/Snowland/cupcakeboy_sur2");
            LoadPortrait("Bett", "Default", "Portraits/Snowland/fishinggirl");

            // This is the fallback Draw uses for any unregistered character. It must stay
            // registered, or Draw would throw when looking up an unknown name.
            LoadPortrait("Unknown", "Unknown", "Portraits/unknown");


            // Registers "None" as a character key. Draw never shows this texture, because
            // bUsePortrait is false for that name.
            LoadPortrait("None", "None", "Portraits/Townpeople/girl01");

        }

        /// <summary>
        /// Builds the two-level map from character to mood to texture. The inner dictionary is
        /// created the first time a character is seen.
        /// </summary>
        private void LoadPortrait(string sChar, string sMood, string sFilePath) {
            if (!ddsxPortraitCollection.ContainsKey(sChar)) ddsxPortraitCollection.Add(sChar, new Dictionary<string,Texture2D>());

            // Indexer assignment means a repeated character and mood pair replaces the earlier
            // texture instead of throwing.
            ddsxPortraitCollection[sChar][sMood] = Content.Load<Texture2D>(sFilePath);
        }

        protected override void UnloadContent() {
        }

        protected override void Update(GameTime gameTime) {
            // Font loading is also done from the game loop here, which picks up any name left by
            // LoadFont before clearing it.
            if (sLoadFont != "") {
                _LoadFont();
                sLoadFont = "";
            }

            // Lets a gamepad's Back button on the first pad exit the game.
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed)
                Exit();

            // Only boxes in typewriter mode are advanced. SetMosMos leaves both boxes instant
            // until a right click starts playback.
            if (xTargetBatch != null && !xTargetDialogueDisplay.bInstant) xTargetDialogueDisplay.Update(iDelay, xTargetBatch);
            if (xSourceBatch != null && !xSourceDialogueDisplay.bInstant) xSourceDialogueDisplay.Update(iDelay, xSourceBatch);

            // Input runs after the typewriter step, so a right click's changes are first shown by
            // the next Draw.
            UpdateGenericInput();

            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime) {
            // Clears to fully transparent black before drawing.
            GraphicsDevice.Clear(new Color(0, 0, 0,0));
            spriteBatch.Begin();


            // Labels sit at the top of each 200-pixel half, and the dialogue frames 100 pixels
            // below them.
            spriteBatch.Draw(txTranslation, new Vector2(10, 0), null, Color.White);
            spriteBatch.Draw(txOriginal, new Vector2(10, 200), null, Color.White);

            spriteBatch.Draw(txPratruta, new Vector2(20, 100), null, Color.White);
            spriteBatch.Draw(txPratruta, new Vector2(20, 300), null, Color.White);

            //Find the character in the collection. If it doesn't exist, use the unknown portrait.
            string sLookUpChar = sCurrentCharacter;
            string sLookUpMood = sCurrentMood;

            // An unregistered character switches both the character and mood keys to "Unknown", so
            // the inner lookup below uses the fallback entry.
            if (!ddsxPortraitCollection.ContainsKey(sCurrentCharacter)) {
                sLookUpChar = "Unknown";
                sLookUpMood = "Unknown";
            }

            if (bUsePortrait) {
                // A missing mood takes the first key the character's dictionary enumerates. For
                // example, "Naniva" with mood "Neutral" falls back to one of its registered moods,
                // since Naniva is registered with "Default" and not "Neutral".
                if (!ddsxPortraitCollection[sLookUpChar].ContainsKey(sLookUpMood)) {
                    foreach (string sMood in ddsxPortraitCollection[sLookUpChar].Keys) {
                        sLookUpMood = sMood;
                        break;
                    }
                }
                // The origin is the texture's bottom centre (Width / 2 uses integer division), so
                // the portrait's bottom centre lands at (80, 173) in the upper frame and at (80,
                // 373) in the lower one.
                spriteBatch.Draw(ddsxPortraitCollection[sLookUpChar][sLookUpMood], new Vector2(20, 100) + new Vector2(60, 73), null, Color.White, 0.0f, new Vector2(ddsxPortraitCollection[sLookUpChar][sLookUpMood].Width / 2, ddsxPortraitCollection[sLookUpChar][sLookUpMood].Height), 1f, SpriteEffects.None, 0.0f);
                spriteBatch.Draw(ddsxPortraitCollection[sLookUpChar][sLookUpMood], new Vector2(20, 300) + new Vector2(60, 73), null, Color.White, 0.0f, new Vector2(ddsxPortraitCollection[sLookUpChar][sLookUpMood].Width / 2, ddsxPortraitCollection[sLookUpChar][sLookUpMood].Height), 1f, SpriteEffects.None, 0.0f);
            }

            if (xTargetBatch != null) {
                // With a portrait the text starts at (140, 105), and without one at (25, 105). The
                // lower box is offset by 200 pixels, starting at (140, 305) or (25, 305).
                Vector2 vPosition = new Vector2(25, 105);
                if (bUsePortrait) vPosition.X += 115;
                // The upper batch is drawn only when XNA text is enabled. The lower batch is drawn
                // in either case.
                if (bRenderXNAText) xTargetBatch.Render(spriteBatch, font, vPosition, 1f, TextBatch.TextAlignment.TopLeft, 1f);
                xSourceBatch.Render(spriteBatch, font, vPosition + new Vector2(0, 200), 1f, TextBatch.TextAlignment.TopLeft, 1f);
            }

            spriteBatch.End();
            
            base.Draw(gameTime);
        }


        #region Dialogue stuff

        /// <summary>
        /// Interprets the given WelriTra dialogue and then sets it on the target and source text batches.
        /// </summary>
        /// <param name="sTargetUnparsed"></param>
        /// <param name="sSourceUnparsed"></param>
        public void SetMosMos(string sTargetUnparsed, string sSourceUnparsed) {
            // Wrap width in pixels. It is 225 beside a portrait and 330 without one, which uses
            // the 115-pixel text shift that Draw makes with a portrait.
            int iLength = 225;
            if (!bUsePortrait) iLength = 330;
            // Pause markers are stripped only after ParseString has wrapped the text, so their
            // characters still count toward the wrap width.
            sTargetUnparsed = ParseString(sTargetUnparsed, iLength);
            sTargetUnparsed = Dialogue_Diamosasa(sTargetUnparsed, xTargetDialogueDisplay);
            sSourceUnparsed = ParseString(sSourceUnparsed, iLength);
            sSourceUnparsed = Dialogue_Diamosasa(sSourceUnparsed, xSourceDialogueDisplay);

                // The new batches are built with the font current at this moment. A later LoadFont
                // rebuilds them from their original text.
                xTargetBatch = new TextBatch(font, sTargetUnparsed, Color.White);
                xSourceBatch = new TextBatch(font, sSourceUnparsed, Color.White);
            // Both boxes start fully shown. The delay tables filled above are used only once a
            // right click starts typewriter playback.
            xTargetDialogueDisplay.bInstant = true;
            xSourceDialogueDisplay.bInstant = true;
        }

        /// <summary>
        /// Order matters. Library references are expanded first because their "[$LCategory|ID]"
        /// form contains a '|', which the variable parser would otherwise read as a variant block.
        /// Wrapping comes last so it measures the final wording.
        /// </summary>
        public string ParseString(string s, int iLength) {
            s = Program.GetGame().String_ParseLibraryStrings(s);
            s = Program.GetGame().Dialogue_ParseVariables(s);
            s = Program.GetGame().String_ParseButtons(s);
            // Wraps the text to iLength pixels using the current font's metrics.
            s = Utility.String_CutToSize(s, iLength, font);
            return s;
        }

        /// <summary>
        /// Removes every "[p...]" marker and records a delay keyed by the marker's start index plus
        /// one. For example, "Hi[p5] there" finds "[p" at 2 and "]" at 5, records key 3 with value
        /// 5, and returns "Hi there". A marker whose body starts with 'p', such as "[pp]", records
        /// 100, which Update treats as a hard pause.
        /// </summary>
        public string Dialogue_Diamosasa(string sOriginal, DialogueDisplayHelp xHelp) {
            xHelp.diiDelays.Clear();
            bool bSearch = true;
            int iMinimumPosition = 0;

            while (bSearch) {
                //Find the first instance of "[p".
                int iStartBracket = sOriginal.IndexOf("[p", iMinimumPosition);
                // If "[p" is not found, iStartBracket is -1 and this searches from index 0, but
                // the -1 check below ends the loop either way.
                int iEndBracket = sOriginal.IndexOf("]", iStartBracket + 1);
                if (iStartBracket == -1 || iEndBracket == -1) {
                    break;
                }

                // Takes the text between "[p" and "]". For example, "[p12]" gives "12", and
                // "[player]" gives "layer".
                string sBlock = sOriginal.Substring(iStartBracket + 2, iEndBracket - iStartBracket - 2);

                // Any body starting with 'p' is a hard pause of 100, regardless of what follows
                // the 'p'.
                if (sBlock.Length > 0 && sBlock[0] == 'p') {
                    xHelp.diiDelays[iStartBracket + 1] = 100;
                } else {
                    int iAmountToDelayBy = 0;
                    // An empty body such as "[p]", or one that is not an integer such as
                    // "[player]", is not a marker. Negative numbers do parse.
                    bool bDone = (sBlock.Length > 0) && Int32.TryParse(sBlock, out iAmountToDelayBy);

                    if (!bDone) {
                        // Non-markers stay in the text, and the scan continues after their ']'.
                        iMinimumPosition = iEndBracket + 1;
                        continue;
                    }
                    // Adjacent markers collide on one key. In "a[p5][p7]" both get key 2, and the
                    // later value 7 overwrites 5.
                    xHelp.diiDelays[iStartBracket + 1] = iAmountToDelayBy;
                }

                // Removing the whole marker, brackets included, makes the recorded key index refer
                // to the stripped text.
                sOriginal = sOriginal.Remove(iStartBracket, iEndBracket - iStartBracket + 1);
            }

            return sOriginal;
        }

        /// <summary>
        /// Parses the strings that are buttons.
        /// </summary>
        /// <param name="p_sString"></param>
        /// <returns></returns>
        public string String_ParseButtons(string p_sString) {
            // Each controller token becomes the same neutral "(button)" text. "[Q1BUTTON]" cannot
            // match inside "[Q10BUTTON]" because of the closing bracket, so the order of these
            // replacements does not matter.
            p_sString = p_sString.Replace("[ACTIONBUTTON]", "(button)");
            p_sString = p_sString.Replace("[L2BUTTON]", "(button)");
            p_sString = p_sString.Replace("[XBUTTON]", "(button)");
            p_sString = p_sString.Replace("[YBUTTON]", "(button)");
            p_sString = p_sString.Replace("[BBUTTON]", "(button)");
            p_sString = p_sString.Replace("[ABUTTON]", "(button)");
            p_sString = p_sString.Replace("[L1BUTTON]", "(button)");
            p_sString = p_sString.Replace("[R1BUTTON]", "(button)");
            p_sString = p_sString.Replace("[STARTBUTTON]", "(button)");
            p_sString = p_sString.Replace("[MENUBUTTON]", "(button)");
            p_sString = p_sString.Replace("[MENUBACK]", "(button)");
            p_sString = p_sString.Replace("[Q1BUTTON]", "(button)");
            p_sString = p_sString.Replace("[Q2BUTTON]", "(button)");
            p_sString = p_sString.Replace("[Q3BUTTON]", "(button)");
            p_sString = p_sString.Replace("[Q4BUTTON]", "(button)");
            p_sString = p_sString.Replace("[Q5BUTTON]", "(button)");
            p_sString = p_sString.Replace("[Q6BUTTON]", "(button)");
            p_sString = p_sString.Replace("[Q7BUTTON]", "(button)");
            p_sString = p_sString.Replace("[Q8BUTTON]", "(button)");
            p_sString = p_sString.Replace("[Q9BUTTON]", "(button)");
            p_sString = p_sString.Replace("[Q10BUTTON]", "(button)");
            return p_sString;
        }

        /// <summary>
        /// Parses the strings that are automatically generated.
        /// </summary>
        /// <param name="p_sString"></param>
        /// <returns></returns>
        public string Dialogue_ParseVariables(string p_sString) {
            // Expands line breaks and player tokens, then replaces every "|option=value;...|"
            // block with the value of its first option whose condition holds.
            string s = p_sString;
            bool bSearch = true;

            //[BR] is checked here.
            s = s.Replace("[BR]", "\n");

            //[MAINCHARACTER], [LOCALCHARACTER], [PLAYER2], [PLAYER3], [PLAYER4], [BOWSCORE]
            s = s.Replace("[MAINCHARACTER]", "SrvrPlayer");
            // Player tokens become fixed literal text.
            s = s.Replace("[LOCALCHARACTER]", "LoclPlayer");
            s = s.Replace("[PLAYER2]", "Player 2");
            s = s.Replace("[PLAYER3]", "Player 3");
            s = s.Replace("[PLAYER4]", "Player 4");
            s = s.Replace("[BOWSCORE]", "the score lol");

            // Any exception while parsing blocks, including one thrown inside ReplaceBlock,
            // replaces the whole line with "<parsing error>".
            try {
                while (bSearch) {
                    //Find the first instances of character '|'.
                    int iBlock1 = s.IndexOf("|");
                    // Pairs the first two '|' characters in the string. The loop ends once fewer
                    // than two remain, so a lone '|' stays in the text.
                    int iBlock2 = s.IndexOf("|", iBlock1 + 1);
                    if (iBlock1 == -1 || iBlock2 == -1) {
                        //We weren't able to find any blocks.
                        break;
                    }



                    //Turn the block into a string and remove the block from the string.
                    string sBlock = s.Substring(iBlock1, iBlock2 - iBlock1 + 1);
                    // The block passed on includes both pipes, and the replacement is inserted
                    // where the block started. Each pass rescans from the beginning of the updated
                    // string.
                    string sReplace = Dialogue_ParseVariables_ReplaceBlock(sBlock);
                    s = s.Remove(iBlock1, iBlock2 - iBlock1 + 1);
                    s = s.Insert(iBlock1, sReplace);


                }
            } catch {
                s = "<parsing error>";
            }

            return s;
        }

        /// <summary>
        /// Internal function used by Dialogue_ParseVariables().
        /// </summary>
        /// <param name="p_sBlock"></param>
        /// <returns></returns>
        public string Dialogue_ParseVariables_ReplaceBlock(string p_sBlock) {
            // For the block "|mc_girl=she;mc_boy=he;else=they|" with bMainIsMale true, "mc_girl"
            // fails. Its 12 characters (argument plus ';') are removed, leaving
            // "mc_boy=he;else=they|", and "mc_boy" then returns "he".
            string sArgument = "";
            string sVariable = "";
            string sValue = "";

            bool bSearch = true;
            // Drops the leading '|'. The trailing '|' stays and is cut off when the last argument
            // is read.
            p_sBlock = p_sBlock.Substring(1);
            while (bSearch) {
                //Get the first argument.
                int iEndOfArgument = p_sBlock.IndexOf(';');
                // The last argument has no ';', so its text runs up to the final character, which
                // is the closing pipe, and the loop stops after this pass.
                if (iEndOfArgument == -1) {
                    bSearch = false;
                    sArgument = p_sBlock.Substring(0, p_sBlock.Length - 1);
                } else {
                    sArgument = p_sBlock.Substring(0, iEndOfArgument);
                }

                //Get the variable from the first argument.
                int iFirstEquals = p_sBlock.IndexOf('=');
                // The option name is everything before the first '=' in the remaining block. An
                // argument with no '=' anywhere in that text makes Substring throw, which the
                // caller turns into "<parsing error>".
                sVariable = p_sBlock.Substring(0, iFirstEquals);
                sValue = sArgument.Substring(iFirstEquals + 1);

                // Options are tested left to right, and the first whose condition holds wins.
                // Unknown option names are skipped. "sausagefest" and "tacofest" also need more
                // than one player, and Mixed matches neither.
                switch (sVariable) {
                    case "mc_girl":
                        if (!bMainIsMale) return sValue;
                        break;
                    case "mc_boy":
                        if (bMainIsMale) return sValue;
                        break;
                    case "is_mc":
                        if (bIsMainCharacter) return sValue;
                        break;
                    case "lc_girl":
                        if (!bLocalIsMale) return sValue;
                        break;
                    case "lc_boy":
                        if (bLocalIsMale) return sValue;
                        break;
                    case "sausagefest":
                        if (iPlayerAmount > 1 && enPartyComp == PartyComp.AllBoys) return sValue;
                        break;
                    case "tacofest":
                        if (iPlayerAmount > 1 && enPartyComp == PartyComp.AllGirls) return sValue;
                        break;
                    case "party":
                        if (iPlayerAmount > 1) return sValue;
                        break;
                    case "2manparty":
                        if (iPlayerAmount == 2) return sValue;
                        break;
                    case "bigparty":
                        if (iPlayerAmount > 2) return sValue;
                        break;
                    // "else" always matches, so any options written after it are never reached.
                    case "else":
                        return sValue;
                }

                //Re-set the block to remove the just-done argument.
                p_sBlock = p_sBlock.Remove(0, sArgument.Length + 1);
                p_sBlock = p_sBlock.TrimStart(' ');

            }
            // No option matched, so the block disappears from the text.
            return "";
        }

        /// <summary>
        /// Gets a text from the text library.
        /// </summary>
        /// <param name="sCategory"></param>
        /// <param name="sID"></param>
        /// <returns></returns>
        public string MiscTextLibrary_GetText(string sCategory, string sID) {
            // Returns "(BAD ID)" when the library is missing or the category or ID is not found.
            // That text then goes through the same reference expansion as a real entry.
            string sFinal = "(BAD ID)";

            if (xTextLibrary != null && xTextLibrary.dsxTextCollections.ContainsKey(sCategory) && xTextLibrary.dsxTextCollections[sCategory].dsxTexts.ContainsKey(sID))
                sFinal = xTextLibrary.dsxTextCollections[sCategory].dsxTexts[sID].sUnparsedFullLine;

            // Library entries may themselves contain "[$L...]" references, which are expanded here
            // by going back through String_ParseLibraryStrings.
            sFinal = String_ParseLibraryStrings(sFinal);
            return sFinal;
        }

        /// <summary>
        /// Parses the strings that refer to the text library.
        /// </summary>
        /// <param name="p_sString"></param>
        /// <returns></returns>
        public string String_ParseLibraryStrings(string p_sString) {
            //Do a pre-check. If there are no instances of library strings, ignore this entire process.
            int iStart = p_sString.IndexOf("[$L");
            // The three early returns reject text without a complete "[$LCategory|ID]" reference.
            // They repeat the checks at the end of the loop for the first match.
            if (iStart < 0) return p_sString;

            int iEnd = p_sString.IndexOf("]", iStart);
            if (iEnd <= iStart) return p_sString;

            // The '|' must lie between "[$L" and the first ']' after it. IndexOf returns -1 when
            // it is absent, which the check then rejects.
            int iDivide = p_sString.IndexOf("|", iStart, iEnd - iStart);
            if (iDivide <= iStart) return p_sString;

            //Find all instances of [$LX|X].
            while (iStart >= 0 && iEnd > iStart) {
                // For "[$LItems|Sword]", iStart is 0, iDivide is 8 and iEnd is 14, giving category
                // "Items" and ID "Sword".
                string sFind = p_sString.Substring(iStart, iEnd - iStart + 1);
                string sCategory = p_sString.Substring(iStart + 3, iDivide - iStart - 3);
                string sID = p_sString.Substring(iDivide + 1, iEnd - iDivide - 1);
                string sSub = MiscTextLibrary_GetText(sCategory, sID);
                // Replace changes every occurrence of the same reference at once, so repeated
                // references are looked up only once.
                p_sString = p_sString.Replace(sFind, sSub);

                //Get the next instance.
                iStart = p_sString.IndexOf("[$L");
                // Each pass rescans from the start of the string. A malformed reference stops the
                // loop, and any references after it stay unexpanded.
                if (iStart < 0) { break; }

                iEnd = p_sString.IndexOf("]", iStart);
                if (iEnd <= iStart) { break; }

                iDivide = p_sString.IndexOf("|", iStart, iEnd - iStart);
                if (iDivide <= iStart) { break; }
            }

            return p_sString;
        }

        #endregion
        #region Input

        /// <summary>
        /// This is for the XNA screen input. It only handles right clicks on the dialogue displays.
        /// </summary>
        public void UpdateGenericInput() {
            // Input is ignored while the game window does not have focus.
            if (!this.IsActive) return; //No alt-tab input, plox!
            xInput.Update();

            // One right click goes to both boxes, and each reacts according to its own state.
            if (this.xInput.RightMouseClicked()) {
                xTargetDialogueDisplay.RightClick(xTargetBatch);
                xSourceDialogueDisplay.RightClick(xSourceBatch);
            }
        }

        #endregion
        /// <summary>
        /// Typewriter playback state for one text box. It tracks the revealed position, a frame
        /// counter toward the next step, and pause handling driven by the delay table that
        /// Dialogue_Diamosasa builds.
        /// </summary>
        public class DialogueDisplayHelp {

            public bool bPaused = false;
            /// <summary>
            /// True means the text is shown in full and Update does nothing. SetMosMos sets it, and
            /// reaching the end of the text during playback sets it again.
            /// </summary>
            public bool bInstant = true;
            /// <summary>
            /// Position passed to the TextBatch via OverridePosition. Delay keys are compared
            /// against this value.
            /// </summary>
            public int iLineProgress = 0;
            public int iDelayProgress = 0;
            public int iMosPauseCounter = 0; //After so many words skip the pause
            /// <summary>
            /// Maps a position to a delay. Values of 100 or more are hard pauses that wait for a
            /// right click, and smaller values hold the text for that many extra steps.
            /// </summary>
            public Dictionary<int, int> diiDelays = new Dictionary<int,int>();

            /// <summary>
            /// A right click moves through three cases. When instant, it restarts playback from 0.
            /// When stopped at a hard pause, it resumes past it. Otherwise it skips ahead to the
            /// next hard pause, or shows everything if no hard pause remains.
            /// </summary>
            public void RightClick(TextBatch xMos) {
                //The right click operation.
                if (!bInstant) {
                    // Stepping one position past the pause key keeps the next Update from landing
                    // on the same key and pausing again.
                    if (bPaused) {
                        bPaused = false;
                        iLineProgress += 1;
                        iDelayProgress = 0;
                    } else {
                        //Find the first delay that is larger than or equal to the fast forward delay. Default = 100.
                        int iNextHardPause = 1000000;
                        // Finds the smallest hard-pause key at or after the current position, with
                        // 1000000 meaning none was found. From position 4 with delays {3:100,
                        // 10:5, 12:100}, key 12 is chosen and progress becomes 11, so the next
                        // step lands on 12 and pauses there.
                        foreach (KeyValuePair<int,int> dii in diiDelays) {
                            if (dii.Key >= iLineProgress && dii.Value >= 100 && dii.Key < iNextHardPause)
                                iNextHardPause = dii.Key;
                        }
                        // With no hard pause ahead, the box switches to instant and the TextBatch
                        // override is cancelled so the full text shows.
                        if (iNextHardPause >= 1000000) {
                            bInstant = true;
                            if (xMos != null) xMos.CancelOverride();
                        } else {
                            //Set the progress to the delay - 1 (so it advances inward).
                            iLineProgress = (iNextHardPause - 1);
                        }
                    }
                } else {
                    // Starts playback from the beginning with a fresh frame count.
                    bInstant = false;
                    iDelayProgress = 0;
                    iLineProgress = 0;
                    if (xMos != null) xMos.OverridePosition(0);
                }
            }

            /// <summary>
            /// Called once per frame by Game1.Update while the box is not instant, with iDelay
            /// frames per step.
            /// </summary>
            public void Update(int iDelay, TextBatch xMos) {
                //If it isn't instant, update the display.
                if (!bInstant) {
                    //Update the delay.
                    iDelayProgress += 1;
                    // For example, with iDelay 3, positions advance on every third call.
                    if (iDelayProgress >= iDelay) {
                        //Advance the line by one dot.
                        iDelayProgress = 0;
                        iLineProgress += 1;

                        // Landing on a delay key with a value above the counter holds the position
                        // by stepping back one. A delay of 5 holds for 5 steps, because the
                        // counter rises 0 to 5, and on the sixth landing 5 > 5 fails, so the
                        // counter resets and playback moves on. A hard pause never raises the
                        // counter, so it holds until RightClick moves past it, even though Update
                        // does not read bPaused.
                        if (diiDelays.ContainsKey(iLineProgress) && diiDelays[iLineProgress] > iMosPauseCounter) { //Count how many iMosses we've skipped
                            // Only values of 100 or more set bPaused. Smaller values just count
                            // toward releasing the hold.
                            if (diiDelays[iLineProgress] >= 100)
                                bPaused = true;
                            else
                                iMosPauseCounter += 1;

                            //Then de-offset the line by 1 so we don't mess up the counter.
                            iLineProgress -= 1;
                        } else
                            iMosPauseCounter = 0;
                    }
                    // The position is pushed to the batch each frame, including frames when it did
                    // not change.
                    xMos.OverridePosition(iLineProgress);
                    // At the end, the box becomes instant and Update stops. The override is left
                    // at the end position rather than cancelled.
                    if (xMos.IsPositionAtEnd()) bInstant = true;
                }

            }
        }

        /// <summary>
        /// Party makeup tested by the "sausagefest" and "tacofest" options. Mixed matches neither
        /// of them.
        /// </summary>
        public enum PartyComp {
            Mixed,
            AllBoys,
            AllGirls,
        }
    }
}
