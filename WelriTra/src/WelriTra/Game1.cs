/*
 * Hosts an XNA game that draws into another window's handle and shows two word-wrapped text boxes:
 * a translation above and its source below. It also holds the tag parsers for dialogue text. Raw
 * text comes in through SetMosMos and SourceMosMos and passes through ParseString, which expands
 * library tags, then button tags, then wraps to the box width. The result is kept both as a
 * TextBatch and as plain text, and Draw shows one or the other depending on bColorize. Changing
 * the width, the font set or the font face reparses both raw texts, so wrapping follows the new
 * metrics; a face requested through ChangeFont is applied at the next Update, not at the call.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Windows.Forms;

namespace WelriTra
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>



    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        /// <summary>
        /// Handle of the window the graphics device presents into, applied through
        /// PreparingDeviceSettings while the game's own window is kept hidden.
        /// </summary>
        IntPtr drawSurface;

        public Texture2D txNoTex;
        public Texture2D txBKG;
        public Texture2D txTopStrip;
        public Texture2D txSaveFile;
        public Texture2D txSavePng;
        public Texture2D txLoadFile;
        public Texture2D txOriginal;
        public Texture2D txTranslation;
        public Texture2D txPratruta;

        public TextBatch xThisBatch;
        public TextBatch xSourceBatch;

        public SpriteFont font;

        public Input xInput;
        public List<Texture2D> ltxPlacementTextures;
        public formMain gameForm;

        /// <summary>
        /// Separate content manager over the same services and root as Content, so fonts can be
        /// unloaded by LoadFont without unloading the textures loaded through Content.
        /// </summary>
        private ContentManager fontCont;

        //Portrait info
        public bool bPaused = false;
        public bool bInstant = true;
        public int iLineProgress = 0;
        public int iDelayProgress = 0;
        public int iDelay = 3;
        public int iMosPauseCounter = 0;
        /// <summary>
        /// Pause lengths read from "[p…]" tags by Dialogue_Diamosasa, keyed by text position; the
        /// dictionary is cleared on each call.
        /// </summary>
        public Dictionary<int, int> diiDelays = new Dictionary<int, int>();
        /// <summary>
        /// Tint drawn over txNoTex to fill both text boxes.
        /// </summary>
        Color cTxtBkg = new Color(133, 88, 47);

        //Portraits
        public Dictionary<string, Dictionary<string, Texture2D>> ddsxPortraitCollection = new Dictionary<string, Dictionary<string, Texture2D>>();
        /// <summary>
        /// Character and mood select a texture from ddsxPortraitCollection; "" or "None" means no
        /// portrait.
        /// </summary>
        public string sCurrentCharacter = "";
        public string sCurrentMood = "";

        //The party you're currently talking to
        public bool bMainIsMale = true;
        public bool bLocalIsMale = true;
        public bool bIsMainCharacter = true;
        public int iPlayerAmount = 1;

        /// <summary>
        /// True only when a character is chosen, is not "None", and has a texture loaded for the
        /// current mood; the ContainsKey check on the character comes first so the indexer never
        /// throws for an unknown name.
        /// </summary>
        public bool bUsePortrait
        {
            get
            {
                return sCurrentCharacter != "None" && sCurrentCharacter != "" && ddsxPortraitCollection.ContainsKey(sCurrentCharacter) //character must be in list
                    && ddsxPortraitCollection[sCurrentCharacter].ContainsKey(sCurrentMood); //character must have correct mood
            }
        }
        public bool bRenderCornerPressure = false;

        public System.Random rand = new System.Random();

        public bool bDoubleZoom = false;

        /// <summary>
        /// Points the device at drawSurface, so frames are presented into the owner form's control
        /// instead of the game window.
        /// </summary>
        private void graphics_PreparingDeviceSettings(object sender, PreparingDeviceSettingsEventArgs e)
        {
            e.GraphicsDeviceInformation.PresentationParameters.DeviceWindowHandle = drawSurface;
        }
        /// <summary>
        /// Hides the game's own window whenever it turns visible, since all drawing goes to
        /// drawSurface.
        /// </summary>
        private void Game1_VisibleChanged(object sender, EventArgs e)
        {
            if (Control.FromHandle(Window.Handle).Visible)
            {
                Control.FromHandle(Window.Handle).Visible = false;
            }
        } //make invisible
        /// <summary>
        /// Both handlers are attached before the device is created, so the device settings and the
        /// hidden window are in place from the first frame; the owner form is kept for library
        /// string lookups and PostGameInit.
        /// </summary>
        public Game1(IntPtr drawSurface, formMain ownerForm)
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            this.drawSurface = drawSurface;
            graphics.PreparingDeviceSettings += new EventHandler<PreparingDeviceSettingsEventArgs>(graphics_PreparingDeviceSettings);
            Control.FromHandle(this.Window.Handle).VisibleChanged += new EventHandler(Game1_VisibleChanged);

            gameForm = ownerForm;

            fontCont = new ContentManager(Content.ServiceProvider, Content.RootDirectory);
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any nonGraphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // The 400×450 back buffer holds both boxes: Draw puts the translation box at y 50 and
            // the source box at y 250.
            int iScreenWidth = 400;
            int iScreenHeight = 450;

            graphics.PreferredBackBufferWidth = iScreenWidth;
            graphics.PreferredBackBufferHeight = iScreenHeight;
            graphics.IsFullScreen = false;
            this.IsMouseVisible = true; 
            graphics.ApplyChanges();
            
            xInput = new Input();
           


            // base.Initialize runs LoadContent, so fonts and textures exist before PostGameInit
            // lets the form start using this game.
            base.Initialize();

            __InitForms();

            gameForm.PostGameInit();
        }

        public void UpdateGenericInput()
        {
            // Input is polled only while the window is active, so input made elsewhere isn't seen,
            // and the stored states stay as they were at the last active frame.
            if (!this.IsActive) return;

            xInput.Update();
        }

        private void __InitForms()
        {
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);

            font = this.Content.Load<SpriteFont>("font");
            font.LineSpacing = 12;
            txTopStrip = this.Content.Load<Texture2D>("Topstrip");
            txSaveFile = this.Content.Load<Texture2D>("TopStrip/Save_file");
            txLoadFile = this.Content.Load<Texture2D>("TopStrip/Load_file");
            txSavePng = this.Content.Load<Texture2D>("TopStrip/Save_png");

            txNoTex = this.Content.Load<Texture2D>("notex");
            txOriginal = this.Content.Load<Texture2D>("original");
            txTranslation = this.Content.Load<Texture2D>("translation");
            txPratruta = this.Content.Load<Texture2D>("Pratruta");

            // Fonts come from the "roman/" folder through fontCont, and the active font becomes
            // Reg7, replacing the "font" asset loaded above.
            FontManager.LoadNewFonts("roman/", fontCont);
            font = FontManager.Reg7;
        }
        /// <summary>
        /// Creates the character's mood table on first use; loading the same character and mood
        /// again replaces that entry.
        /// </summary>
        void LoadPortrait(string sChar, string sMood, string sFilePath)
        {
            if (!ddsxPortraitCollection.ContainsKey(sChar))
            {
                ddsxPortraitCollection.Add(sChar, new Dictionary<string,Texture2D>());
            }
            ddsxPortraitCollection[sChar][sMood] = this.Content.Load<Texture2D>(sFilePath);
        }
        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// The width is passed to String_CutToSize for both texts and, like the height, sets the
        /// size of the boxes in Draw (plus 5 px each). Both raw texts are reparsed and their
        /// TextBatches rebuilt, while the height affects drawing only.
        /// </summary>
        public void SetRutSize(int iWidth, int iHeight, bool bColorize)
        {
            this.iRutWidth = iWidth;
            this.iRutHeight = iHeight;
            this.bColorize = bColorize;

            string sColorizedParsed = ParseString(sRaw, iWidth);
            sNonColorized = sColorizedParsed;
            xThisBatch = new TextBatch(font, sColorizedParsed, Color.White);

            string sSourceColorizedParsed = ParseString(sRawSource, iWidth);
            sNonColorizedSource = sSourceColorizedParsed;
            xSourceBatch = new TextBatch(font, sSourceColorizedParsed, Color.White);
          
        }

        /// <summary>
        /// The box size stays 100 by 100 until SetRutSize runs.
        /// </summary>
        private int iRutWidth = 100;
        private int iRutHeight = 100;

        private bool bColorize = true;

        /// <summary>
        /// Only records the request; Update switches the font and reflows both texts on its next
        /// run, so nothing changes before then.
        /// </summary>
        public void ChangeFont(FontManager.FontType enFont)
        {
            enNextFont = enFont;
            bSwitchFont = true;
        }
        private FontManager.FontType enNextFont = FontManager.FontType.Reg7;
        private bool bSwitchFont = false;


        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // Allows the game to exit
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == Microsoft.Xna.Framework.Input.ButtonState.Pressed)
                this.Exit();
            
            #region Font Hell
            // Both texts are reparsed because wrap points depend on the new font's glyph widths.
            if (bSwitchFont == true)
            {
                bSwitchFont = false;
                this.font = FontManager.GetFont(enNextFont);

                string sColorizedParsed = ParseString(sRaw, iRutWidth);
                sNonColorized = sColorizedParsed;
                xThisBatch = new TextBatch(font, sColorizedParsed, Color.White);

                string sSourceColorizedParsed = ParseString(sRawSource, iRutWidth);
                sNonColorizedSource = sSourceColorizedParsed;
                xSourceBatch = new TextBatch(font, sSourceColorizedParsed, Color.White);
            }
            #endregion

            UpdateGenericInput();
            
            base.Update(gameTime);
        }

        /// <summary>
        /// Raw texts are kept so they can be reparsed when the width or font changes; the
        /// NonColorized fields hold the parsed text drawn when bColorize is false.
        /// </summary>
        string sNonColorizedSource = "";
        string sNonColorized = "";
        string sRaw = "";
        string sRawSource = "";

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Transparent);

            spriteBatch.Begin();

            spriteBatch.Draw(txTranslation, new Vector2(5, 10), null, Color.White);
            //box thing
            spriteBatch.Draw(txNoTex, new Vector2(20, 50), new Rectangle(0, 0, iRutWidth + 5, iRutHeight + 5), cTxtBkg);

            // The tinted box drawn above starts at (20,50), so the text sits 5 px inside its
            // corner.
            Vector2 v2TextPos = new Vector2(25, 55);
            // With bColorize true but no batch built yet, no text is drawn; with it false the
            // plain parsed string is drawn instead of the batch.
            if (bColorize == true && xThisBatch != null)
            {
                if (bColorize == true) xThisBatch.Render(spriteBatch, font, v2TextPos, 1, TextBatch.TextAlignment.TopLeft, 1f);
            }
            else if(bColorize == false) spriteBatch.DrawString(font, sNonColorized, v2TextPos, Color.White);

            //Source text
            spriteBatch.Draw(txOriginal, new Vector2(5, 210), null, Color.White);
            //box thing
            spriteBatch.Draw(txNoTex, new Vector2(20, 250), new Rectangle(0, 0, iRutWidth + 5, iRutHeight + 5), cTxtBkg);

            // The source text uses the same layout 200 px lower.
            v2TextPos = new Vector2(25, 255);
            if (bColorize == true && xSourceBatch != null)
            {
                if (bColorize == true) xSourceBatch.Render(spriteBatch, font, v2TextPos, 1, TextBatch.TextAlignment.TopLeft, 1f);
            }
            else if (bColorize == false) spriteBatch.DrawString(font, sNonColorizedSource, v2TextPos, Color.White);

            spriteBatch.End();

            base.Draw(gameTime);
        }

        /// <summary>
        /// Stores the translation text raw, so later resizes and font changes can reparse it, then
        /// wraps it at the current width.
        /// </summary>
        public void SetMosMos(string sSource)
        {
            sRaw = sSource;

            string sParsed = ParseString(sSource, iRutWidth);
            sNonColorized = sParsed;
            xThisBatch = new TextBatch(font, sParsed, Color.White);

            bInstant = true;
        }
        /// <summary>
        /// Same as SetMosMos for the source box.
        /// </summary>
        public void SourceMosMos(string sSource)
        {
            sRawSource = sSource;

            string sParsed = ParseString(sSource, iRutWidth);
            sNonColorizedSource = sParsed;
            xSourceBatch = new TextBatch(font, sParsed, Color.White);

            bInstant = true;
        }

        /// <summary>
        /// Library tags are expanded first, so button tags inside looked-up text are replaced too.
        /// Wrapping comes last, so it measures the final text with the current font. The two tag
        /// parsers run on the instance returned by Program.GetGame().
        /// </summary>
        public string ParseString(string s, int iLength)
        {
            s = Program.GetGame().String_ParseLibraryStrings(s);
            s = Program.GetGame().String_ParseButtons(s);
            s = Utility.String_CutToSize(s, iLength, font);
            return s;
        }

        /// <summary>
        /// Strips "[p…]" pause tags and records each in diiDelays, keyed by the tag's position in
        /// the already-stripped text plus one. An inside starting with 'p' (as in "[pp]") stores
        /// 100, and a number stores that number. For "ab[p5]cd" the result is "abcd" with
        /// diiDelays[3] = 5. Tags whose inside is empty or not a number stay in the text.
        /// </summary>
        public string Dialogue_Diamosasa(string sOriginal)
        {
            diiDelays.Clear();

            bool bLoop = true;
            int iStarter = 0;

            while (bLoop)
            {
                // Searching from iStarter steps past tags left in place; a removed tag needs no
                // step, because the following text shifts back onto its position.
                int iBegin = sOriginal.IndexOf("[p", iStarter);
                // When no "[p" is left, iBegin is -1 and this search starts at 0; the check below
                // stops the loop either way.
                int iEnd = sOriginal.IndexOf("]", iBegin + 1);
                if (iBegin == -1 || iEnd == -1)
                {
                    break;
                }
                string sInside = sOriginal.Substring(iBegin + 2, iEnd - iBegin - 2);
                
                if (sInside.Length > 0 && sInside[0] == 'p')
                {
                    diiDelays[iBegin + 1] = 100;
                }
                else
                {
                    int iInside = 0;
                    bool bIsNumber = sInside.Length > 0 && int.TryParse(sInside, out iInside);

                    if (!bIsNumber)
                    {
                        iStarter = iEnd + 1;
                        continue;
                    }



                    //Gogogo! Add to diction
                    diiDelays[iBegin + 1] = iInside;
                }



                //Gogogo! Remove string
                sOriginal = sOriginal.Remove(iBegin, iEnd - iBegin + 1);
            }

            //Done!
            return sOriginal;
        }

        /// <summary>
        /// Replaces each known button tag with "(button)". Matching is case-sensitive, and
        /// "[Q1BUTTON]" can't match inside "[Q10BUTTON]" because of the closing bracket.
        /// </summary>
        public string String_ParseButtons(string p_sString)
        {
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
        /// Expands tags of the form "[$L&lt;library&gt;|&lt;entry&gt;]" through
        /// gameForm.GetStringFromEntry; for example, "[$LMenu|Start]" looks up entry "Start" in
        /// library "Menu". Parsing stops at the first "[$L" that has no "]" after it or no "|"
        /// before that "]", leaving that tag and any later ones unchanged.
        /// </summary>
        public string String_ParseLibraryStrings(string p_sString)
        {
            int iSearchBegin = p_sString.IndexOf("[$L");
            if (iSearchBegin < 0) return p_sString;

            int iSearchEnd = p_sString.IndexOf("]", iSearchBegin);
            if (iSearchEnd <= iSearchBegin) return p_sString;

            int iHeaderEnd = p_sString.IndexOf("|", iSearchBegin, iSearchEnd - iSearchBegin);
            // The "|" is searched only up to the closing "]", so a tag without one ends parsing.
            if (iHeaderEnd <= iSearchBegin) return p_sString;

            while (iSearchBegin >= 0 && iSearchEnd > iSearchBegin)
            {
                string sFullLibKey = p_sString.Substring(iSearchBegin, iSearchEnd - iSearchBegin + 1);
                string sLibName = p_sString.Substring(iSearchBegin + 3, iHeaderEnd - iSearchBegin - 3); //[$L(xxx)START|
                string sLibEntry = p_sString.Substring(iHeaderEnd + 1, iSearchEnd - iHeaderEnd - 1);

                string sNewString = gameForm.GetStringFromEntry(sLibName, sLibEntry);

                // Replace swaps every copy of this exact tag at once, and the search then restarts
                // at the start of the string, so tags produced by looked-up text are expanded as
                // well.
                p_sString = p_sString.Replace(sFullLibKey, sNewString);

                //Move to next bit
                iSearchBegin = p_sString.IndexOf("[$L");
                if (iSearchBegin < 0) break;

                iSearchEnd = p_sString.IndexOf("]", iSearchBegin);
                if (iSearchEnd <= iSearchBegin) break;

                iHeaderEnd = p_sString.IndexOf("|", iSearchBegin, iSearchEnd - iSearchBegin);
                if (iHeaderEnd <= iSearchBegin) break;

            }

            return p_sString;
        }
        /// <summary>
        /// Applies fixed placeholder replacements, then replaces each "|…|" block with one choice
        /// from Dialogue_ParseVariables_ReplaceBlock, always taking the first pair of bars still in
        /// the text. Any exception while handling blocks turns the whole result into "&lt;parsing
        /// error&gt;".
        /// </summary>
        public string Dialogue_ParseVariables(string p_sString)
        {
            string sChecking = p_sString;
            bool bParsing = true;

            //Add string replaces.
            sChecking = sChecking.Replace("[BR]", "\n");

            sChecking = sChecking.Replace("[MAINCHARACTER]", "SrvrPlayer");
            sChecking = sChecking.Replace("[LOCALCHARACTER]", "LoclPlayer");
            sChecking = sChecking.Replace("[PLAYER2]", "Player 2");
            sChecking = sChecking.Replace("[PLAYER3]", "Player 3");
            sChecking = sChecking.Replace("[PLAYER4]", "Player 4");
            sChecking = sChecking.Replace("[BOWSCORE]", "the score lol");

            //If(CHECK)CHECK|TEXT|(note the |)
            try
            {
                while (bParsing)
                {
                    int iIfStart = sChecking.IndexOf("|");
                    int iCheckEnd = sChecking.IndexOf("|", iIfStart + 1);

                    if (iIfStart == -1 || iCheckEnd == -1)//if the index's can not be found...
                    {
                        break;
                    }
                    string sBlock = sChecking.Substring(iIfStart, (iCheckEnd - iIfStart) + 1);

                    string sBlockOut = Dialogue_ParseVariables_ReplaceBlock(sBlock);

                    sChecking = sChecking.Remove(iIfStart, iCheckEnd - iIfStart + 1);
                    // The chosen text goes back where the block was; once only a single "|"
                    // remains, the loop ends.
                    sChecking = sChecking.Insert(iIfStart, sBlockOut);
                }
            }
            catch
            {
                sChecking = "<parsing error>";
            }


            return sChecking;
        }

        /// <summary>
        /// Takes a block like "|mc_girl=her;else=him|" and returns the value of the first condition
        /// that holds, checked left to right, so anything after "else" is never reached. Unknown
        /// keys are skipped, and if nothing matches, the block becomes empty. Trace: "mc_girl=her"
        /// splits into key "mc_girl" and value "her". With a male main character that segment fails
        /// and is removed with its ';', and "else=him|" then returns "him".
        /// </summary>
        public string Dialogue_ParseVariables_ReplaceBlock(string p_sBlock)
        {
            string sParsing = "";
            string sCheckKey = "";
            string sValue = "";

            bool bCheck = true;

            p_sBlock = p_sBlock.Substring(1);

            while (bCheck)
            {
                int iSplit = p_sBlock.IndexOf(';');
                if (iSplit == -1)
                {
                    bCheck = false;
                    // The last segment drops the block's closing bar.
                    sParsing = p_sBlock.Substring(0, p_sBlock.Length -1);
                }
                else sParsing = p_sBlock.Substring(0, iSplit);

                // If no '=' is left in the block, Substring throws here, which the caller turns
                // into "<parsing error>".
                int iEquate = p_sBlock.IndexOf('=');
                sCheckKey = p_sBlock.Substring(0, iEquate);
                sValue = sParsing.Substring(iEquate + 1);


                switch (sCheckKey)
                {
                    case "mc_girl":
                        if(bMainIsMale == false) return sValue;
                        break;
                    case "mc_boy":
                        if (bMainIsMale == true) return sValue;
                        break;
                    case "is_mc":
                        if (bIsMainCharacter) return sValue;
                        break;
                    case "lc_girl":
                        if (bLocalIsMale == false) return sValue;
                        break;
                    case "lc_boy":
                        if (bLocalIsMale == true) return sValue;
                        break;
                    case "party":        //party has two or more players
                        if (iPlayerAmount > 1) return sValue;
                        break;
                    case "2manparty":        //party has exactly two players
                        if (iPlayerAmount == 2) return sValue;
                        break;
                    case "bigparty":        //party has more than two players
                        if (iPlayerAmount > 2) return sValue;
                        break;
                    case "else":
                        return sValue;
                    default:
                        break;
                }

                p_sBlock = p_sBlock.Remove(0, sParsing.Length + 1);
                // Spaces after ';' are dropped so the next key compares exactly.
                p_sBlock = p_sBlock.TrimStart(' ');
            }







            //If we reach here, return nothing!
            return "";
        }

        /// <summary>
        /// Adds a trailing slash to the folder name before loading.
        /// </summary>
        public void LoadFont(string sWhat)
        {
            sLoadFont = sWhat + "/";
            _LoadFont();
        }
        private string sLoadFont = "roman";
        /// <summary>
        /// Unloading fontCont releases every font it loaded, so font is pointed at the new Reg7 at
        /// once, whatever face ChangeFont chose earlier; SetRutSize then rewraps both texts.
        /// </summary>
        void _LoadFont()
        {
            
            fontCont.Unload();
            FontManager.LoadNewFonts(sLoadFont, fontCont);

            font = FontManager.Reg7;

            // Both texts are parsed again, so they wrap at the new font's widths.
            SetRutSize(iRutWidth, iRutHeight, bColorize);
        }
    }
}
