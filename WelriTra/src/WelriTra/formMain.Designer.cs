using System.Windows.Forms;

namespace WelriTra
{
    partial class formMain
    {

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;

        #region InitM$sh1t

        #region Variables

        private MyRichTextBox sourceTextBox;

        private Button EnemyColor;
        private Button DefaultColor;
        private Button ItemColor;
        private Button LocationColor;
        private Button button5;
        private Button ConvertTo;
        private GroupBox groupBox1;
        private Button NameColor;
        private Button GoodnewsColor;
        private Button PlcHolderColor1;
        private Button PlcHolderColor2;
        private Button ButtonKeyColor;
        private Button ConvertFrom;
        private PictureBox pctSurface;
        private GroupBox groupBox6;
        private Label label8;
        private Label label6;

        private MyRichTextBox targetTextBox;

        private GroupBox groupBox7;
        private Label label10;
        private Label label9;
        private ComboBox cmbDialogueID;
        private ComboBox cmbRegionID;
        private Button btnLoadDialogue;
        private Button btnSaveDialogue;
        private Button btnDeleteDialogue;
        private Button btnSaveAll;
        private Button btnLoadAll;
        private Button btnDeleteRegion;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private Button btnClearDialogue;
        private Button changeForm;
        private CheckBox chkColorized;
        private NumericUpDown numMaxHeight;
        private NumericUpDown numMaxWidth;
        private Label label1;
        private ComboBox cmbFontType;
        private GroupBox groupBox2;
        private CheckBox chkAutoShow;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem renderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveTextToolStripMenuItem;
        private Label label2;
        private System.Windows.Forms.RichTextBox txtNotes;
        private Button btnNextUnsaved;
        private System.Windows.Forms.ToolStripMenuItem nextUnsavedToolStripMenuItem;
        private GroupBox groupBox3;
        private Label lblInfo;
        private Label label3;
        private ComboBox cmbLanguage;

        private Button btnInsertReference;
        private GroupBox grpInsertReference;
        private Button btnDoInsert;
        private ComboBox cmbInsertRefID;
        private ComboBox cmbInsertRefCat;
        private Label label4;
        private Label label5;
        private Button btnCancelInsertReference;
        private CheckBox chkAutoCopy;
        private TextBox txtAddID;

        #endregion
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;




        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.renderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveTextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nextUnsavedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.EnemyColor = new System.Windows.Forms.Button();
            this.DefaultColor = new System.Windows.Forms.Button();
            this.ItemColor = new System.Windows.Forms.Button();
            this.LocationColor = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.ConvertTo = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.PlcHolderColor1 = new System.Windows.Forms.Button();
            this.PlcHolderColor2 = new System.Windows.Forms.Button();
            this.ButtonKeyColor = new System.Windows.Forms.Button();
            this.GoodnewsColor = new System.Windows.Forms.Button();
            this.NameColor = new System.Windows.Forms.Button();
            this.ConvertFrom = new System.Windows.Forms.Button();
            this.pctSurface = new System.Windows.Forms.PictureBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.cmbFontType = new System.Windows.Forms.ComboBox();
            this.numMaxHeight = new System.Windows.Forms.NumericUpDown();
            this.numMaxWidth = new System.Windows.Forms.NumericUpDown();
            this.chkColorized = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.grpInsertReference = new System.Windows.Forms.GroupBox();
            this.btnCancelInsertReference = new System.Windows.Forms.Button();
            this.btnDoInsert = new System.Windows.Forms.Button();
            this.cmbInsertRefID = new System.Windows.Forms.ComboBox();
            this.cmbInsertRefCat = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.txtAddID = new System.Windows.Forms.TextBox();
            this.btnInsertReference = new System.Windows.Forms.Button();
            this.btnNextUnsaved = new System.Windows.Forms.Button();
            this.btnLoadDialogue = new System.Windows.Forms.Button();
            this.btnSaveDialogue = new System.Windows.Forms.Button();
            this.cmbDialogueID = new System.Windows.Forms.ComboBox();
            this.cmbRegionID = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.btnDeleteRegion = new System.Windows.Forms.Button();
            this.btnDeleteDialogue = new System.Windows.Forms.Button();
            this.btnSaveAll = new System.Windows.Forms.Button();
            this.btnLoadAll = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.btnClearDialogue = new System.Windows.Forms.Button();
            this.changeForm = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.chkAutoCopy = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbLanguage = new System.Windows.Forms.ComboBox();
            this.chkAutoShow = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtNotes = new System.Windows.Forms.RichTextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lblInfo = new System.Windows.Forms.Label();
            this.targetTextBox = new WelriTra.MyRichTextBox();
            this.sourceTextBox = new WelriTra.MyRichTextBox();
            this.menuStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctSurface)).BeginInit();
            this.groupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxWidth)).BeginInit();
            this.groupBox7.SuspendLayout();
            this.grpInsertReference.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1264, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.renderToolStripMenuItem,
            this.saveTextToolStripMenuItem,
            this.nextUnsavedToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
            this.editToolStripMenuItem.Text = "Edit";
            // 
            // renderToolStripMenuItem
            // 
            this.renderToolStripMenuItem.Name = "renderToolStripMenuItem";
            this.renderToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.renderToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.renderToolStripMenuItem.Text = "Render";
            this.renderToolStripMenuItem.Click += new System.EventHandler(this.renderToolStripMenuItem_Click);
            // 
            // saveTextToolStripMenuItem
            // 
            this.saveTextToolStripMenuItem.Name = "saveTextToolStripMenuItem";
            this.saveTextToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.saveTextToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.saveTextToolStripMenuItem.Text = "SaveText";
            this.saveTextToolStripMenuItem.Click += new System.EventHandler(this.btnSaveDialogue_Click);
            // 
            // nextUnsavedToolStripMenuItem
            // 
            this.nextUnsavedToolStripMenuItem.Name = "nextUnsavedToolStripMenuItem";
            this.nextUnsavedToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.RButton) 
            | System.Windows.Forms.Keys.MButton) 
            | System.Windows.Forms.Keys.Space) 
            | System.Windows.Forms.Keys.Alt)));
            this.nextUnsavedToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.nextUnsavedToolStripMenuItem.Text = "Next Unsaved";
            this.nextUnsavedToolStripMenuItem.Click += new System.EventHandler(this.btnSort_Click);
            // 
            // EnemyColor
            // 
            this.EnemyColor.BackColor = System.Drawing.SystemColors.Control;
            this.EnemyColor.Location = new System.Drawing.Point(15, 43);
            this.EnemyColor.Name = "EnemyColor";
            this.EnemyColor.Size = new System.Drawing.Size(74, 23);
            this.EnemyColor.TabIndex = 3;
            this.EnemyColor.Text = "Enemy";
            this.EnemyColor.UseVisualStyleBackColor = false;
            this.EnemyColor.Click += new System.EventHandler(this.Enemy_Click);
            // 
            // DefaultColor
            // 
            this.DefaultColor.BackColor = System.Drawing.SystemColors.Control;
            this.DefaultColor.Location = new System.Drawing.Point(15, 18);
            this.DefaultColor.Name = "DefaultColor";
            this.DefaultColor.Size = new System.Drawing.Size(74, 23);
            this.DefaultColor.TabIndex = 4;
            this.DefaultColor.Text = "Default";
            this.DefaultColor.UseVisualStyleBackColor = false;
            this.DefaultColor.Click += new System.EventHandler(this.Default_Click);
            // 
            // ItemColor
            // 
            this.ItemColor.BackColor = System.Drawing.SystemColors.Control;
            this.ItemColor.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ItemColor.Location = new System.Drawing.Point(15, 70);
            this.ItemColor.Name = "ItemColor";
            this.ItemColor.Size = new System.Drawing.Size(74, 23);
            this.ItemColor.TabIndex = 5;
            this.ItemColor.Text = "Item";
            this.ItemColor.UseVisualStyleBackColor = false;
            this.ItemColor.Click += new System.EventHandler(this.Item_Click);
            // 
            // LocationColor
            // 
            this.LocationColor.BackColor = System.Drawing.SystemColors.Control;
            this.LocationColor.Location = new System.Drawing.Point(15, 99);
            this.LocationColor.Name = "LocationColor";
            this.LocationColor.Size = new System.Drawing.Size(74, 23);
            this.LocationColor.TabIndex = 6;
            this.LocationColor.Text = "Location";
            this.LocationColor.UseVisualStyleBackColor = false;
            this.LocationColor.Click += new System.EventHandler(this.Location_Click);
            // 
            // button5
            // 
            this.button5.BackColor = System.Drawing.Color.LightGreen;
            this.button5.Location = new System.Drawing.Point(1030, 27);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(74, 23);
            this.button5.TabIndex = 6;
            this.button5.UseVisualStyleBackColor = false;
            this.button5.Visible = false;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // ConvertTo
            // 
            this.ConvertTo.Location = new System.Drawing.Point(627, 423);
            this.ConvertTo.Name = "ConvertTo";
            this.ConvertTo.Size = new System.Drawing.Size(90, 23);
            this.ConvertTo.TabIndex = 7;
            this.ConvertTo.Text = "Show";
            this.ConvertTo.UseVisualStyleBackColor = true;
            this.ConvertTo.Visible = false;
            this.ConvertTo.Click += new System.EventHandler(this.Convert_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.DefaultColor);
            this.groupBox1.Controls.Add(this.EnemyColor);
            this.groupBox1.Controls.Add(this.PlcHolderColor1);
            this.groupBox1.Controls.Add(this.PlcHolderColor2);
            this.groupBox1.Controls.Add(this.ButtonKeyColor);
            this.groupBox1.Controls.Add(this.GoodnewsColor);
            this.groupBox1.Controls.Add(this.NameColor);
            this.groupBox1.Controls.Add(this.ItemColor);
            this.groupBox1.Controls.Add(this.LocationColor);
            this.groupBox1.Location = new System.Drawing.Point(615, 73);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(120, 280);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Colors";
            // 
            // PlcHolderColor1
            // 
            this.PlcHolderColor1.BackColor = System.Drawing.SystemColors.Control;
            this.PlcHolderColor1.Location = new System.Drawing.Point(15, 244);
            this.PlcHolderColor1.Name = "PlcHolderColor1";
            this.PlcHolderColor1.Size = new System.Drawing.Size(74, 23);
            this.PlcHolderColor1.TabIndex = 6;
            this.PlcHolderColor1.Text = "PlcHolder 1";
            this.PlcHolderColor1.UseVisualStyleBackColor = false;
            this.PlcHolderColor1.Click += new System.EventHandler(this.PlcHolderColor1_Click);
            // 
            // PlcHolderColor2
            // 
            this.PlcHolderColor2.BackColor = System.Drawing.SystemColors.Control;
            this.PlcHolderColor2.Location = new System.Drawing.Point(15, 215);
            this.PlcHolderColor2.Name = "PlcHolderColor2";
            this.PlcHolderColor2.Size = new System.Drawing.Size(74, 23);
            this.PlcHolderColor2.TabIndex = 6;
            this.PlcHolderColor2.Text = "PlcHolder 2";
            this.PlcHolderColor2.UseVisualStyleBackColor = false;
            this.PlcHolderColor2.Click += new System.EventHandler(this.PlcHolderColor2_Click);
            // 
            // ButtonKeyColor
            // 
            this.ButtonKeyColor.BackColor = System.Drawing.SystemColors.Control;
            this.ButtonKeyColor.Location = new System.Drawing.Point(15, 186);
            this.ButtonKeyColor.Name = "ButtonKeyColor";
            this.ButtonKeyColor.Size = new System.Drawing.Size(74, 23);
            this.ButtonKeyColor.TabIndex = 6;
            this.ButtonKeyColor.Text = "Button/Key";
            this.ButtonKeyColor.UseVisualStyleBackColor = false;
            this.ButtonKeyColor.Click += new System.EventHandler(this.ButtonColor_Click);
            // 
            // GoodnewsColor
            // 
            this.GoodnewsColor.BackColor = System.Drawing.SystemColors.Control;
            this.GoodnewsColor.Location = new System.Drawing.Point(15, 157);
            this.GoodnewsColor.Name = "GoodnewsColor";
            this.GoodnewsColor.Size = new System.Drawing.Size(74, 23);
            this.GoodnewsColor.TabIndex = 6;
            this.GoodnewsColor.Text = "Goodnews";
            this.GoodnewsColor.UseVisualStyleBackColor = false;
            this.GoodnewsColor.Click += new System.EventHandler(this.GoodnewsColor_Click);
            // 
            // NameColor
            // 
            this.NameColor.BackColor = System.Drawing.SystemColors.Control;
            this.NameColor.Location = new System.Drawing.Point(15, 128);
            this.NameColor.Name = "NameColor";
            this.NameColor.Size = new System.Drawing.Size(74, 23);
            this.NameColor.TabIndex = 6;
            this.NameColor.Text = "Name";
            this.NameColor.UseVisualStyleBackColor = false;
            this.NameColor.Click += new System.EventHandler(this.NameColor_Click);
            // 
            // ConvertFrom
            // 
            this.ConvertFrom.Location = new System.Drawing.Point(627, 365);
            this.ConvertFrom.Name = "ConvertFrom";
            this.ConvertFrom.Size = new System.Drawing.Size(92, 23);
            this.ConvertFrom.TabIndex = 9;
            this.ConvertFrom.Text = "Copy English";
            this.ConvertFrom.UseVisualStyleBackColor = true;
            this.ConvertFrom.Click += new System.EventHandler(this.ConvertFrom_Click);
            // 
            // pctSurface
            // 
            this.pctSurface.Location = new System.Drawing.Point(743, 73);
            this.pctSurface.Name = "pctSurface";
            this.pctSurface.Size = new System.Drawing.Size(400, 450);
            this.pctSurface.TabIndex = 13;
            this.pctSurface.TabStop = false;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.cmbFontType);
            this.groupBox6.Controls.Add(this.numMaxHeight);
            this.groupBox6.Controls.Add(this.numMaxWidth);
            this.groupBox6.Controls.Add(this.chkColorized);
            this.groupBox6.Controls.Add(this.label1);
            this.groupBox6.Controls.Add(this.label8);
            this.groupBox6.Controls.Add(this.label6);
            this.groupBox6.Location = new System.Drawing.Point(21, 182);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(277, 145);
            this.groupBox6.TabIndex = 22;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Text Constraints";
            // 
            // cmbFontType
            // 
            this.cmbFontType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFontType.Enabled = false;
            this.cmbFontType.FormattingEnabled = true;
            this.cmbFontType.Location = new System.Drawing.Point(100, 88);
            this.cmbFontType.Name = "cmbFontType";
            this.cmbFontType.Size = new System.Drawing.Size(153, 21);
            this.cmbFontType.TabIndex = 4;
            this.cmbFontType.SelectedIndexChanged += new System.EventHandler(this.cmbFontType_SelectedIndexChanged);
            // 
            // numMaxHeight
            // 
            this.numMaxHeight.Enabled = false;
            this.numMaxHeight.Location = new System.Drawing.Point(99, 59);
            this.numMaxHeight.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.numMaxHeight.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numMaxHeight.Name = "numMaxHeight";
            this.numMaxHeight.Size = new System.Drawing.Size(153, 20);
            this.numMaxHeight.TabIndex = 3;
            this.numMaxHeight.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numMaxHeight.ValueChanged += new System.EventHandler(this.numMaxHeight_ValueChanged);
            // 
            // numMaxWidth
            // 
            this.numMaxWidth.Enabled = false;
            this.numMaxWidth.Location = new System.Drawing.Point(99, 33);
            this.numMaxWidth.Maximum = new decimal(new int[] {
            640,
            0,
            0,
            0});
            this.numMaxWidth.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numMaxWidth.Name = "numMaxWidth";
            this.numMaxWidth.Size = new System.Drawing.Size(153, 20);
            this.numMaxWidth.TabIndex = 3;
            this.numMaxWidth.Value = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.numMaxWidth.ValueChanged += new System.EventHandler(this.numMaxWidth_ValueChanged);
            // 
            // chkColorized
            // 
            this.chkColorized.AutoSize = true;
            this.chkColorized.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkColorized.Enabled = false;
            this.chkColorized.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkColorized.Location = new System.Drawing.Point(141, 120);
            this.chkColorized.Name = "chkColorized";
            this.chkColorized.Size = new System.Drawing.Size(111, 17);
            this.chkColorized.TabIndex = 2;
            this.chkColorized.Text = "Color Available";
            this.chkColorized.UseVisualStyleBackColor = true;
            this.chkColorized.CheckedChanged += new System.EventHandler(this.chkColorized_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(43, 94);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(32, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Font";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(15, 61);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(67, 13);
            this.label8.TabIndex = 1;
            this.label8.Text = "MaxHeight";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(15, 33);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(63, 13);
            this.label6.TabIndex = 1;
            this.label6.Text = "MaxWidth";
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.txtAddID);
            this.groupBox7.Controls.Add(this.btnInsertReference);
            this.groupBox7.Controls.Add(this.btnNextUnsaved);
            this.groupBox7.Controls.Add(this.btnLoadDialogue);
            this.groupBox7.Controls.Add(this.btnSaveDialogue);
            this.groupBox7.Controls.Add(this.cmbDialogueID);
            this.groupBox7.Controls.Add(this.cmbRegionID);
            this.groupBox7.Controls.Add(this.label10);
            this.groupBox7.Controls.Add(this.label9);
            this.groupBox7.Location = new System.Drawing.Point(21, 64);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(583, 112);
            this.groupBox7.TabIndex = 23;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Text ID";
            // 
            // grpInsertReference
            // 
            this.grpInsertReference.Controls.Add(this.btnCancelInsertReference);
            this.grpInsertReference.Controls.Add(this.btnDoInsert);
            this.grpInsertReference.Controls.Add(this.cmbInsertRefID);
            this.grpInsertReference.Controls.Add(this.cmbInsertRefCat);
            this.grpInsertReference.Controls.Add(this.label4);
            this.grpInsertReference.Controls.Add(this.label5);
            this.grpInsertReference.Location = new System.Drawing.Point(227, 177);
            this.grpInsertReference.Name = "grpInsertReference";
            this.grpInsertReference.Size = new System.Drawing.Size(583, 112);
            this.grpInsertReference.TabIndex = 35;
            this.grpInsertReference.TabStop = false;
            this.grpInsertReference.Text = "Insert Reference";
            this.grpInsertReference.Visible = false;
            // 
            // btnCancelInsertReference
            // 
            this.btnCancelInsertReference.Location = new System.Drawing.Point(122, 82);
            this.btnCancelInsertReference.Name = "btnCancelInsertReference";
            this.btnCancelInsertReference.Size = new System.Drawing.Size(60, 23);
            this.btnCancelInsertReference.TabIndex = 35;
            this.btnCancelInsertReference.Text = "Cancel";
            this.btnCancelInsertReference.UseVisualStyleBackColor = true;
            this.btnCancelInsertReference.Click += new System.EventHandler(this.btnCancelInsertReference_Click);
            // 
            // btnDoInsert
            // 
            this.btnDoInsert.Location = new System.Drawing.Point(15, 82);
            this.btnDoInsert.Name = "btnDoInsert";
            this.btnDoInsert.Size = new System.Drawing.Size(103, 23);
            this.btnDoInsert.TabIndex = 34;
            this.btnDoInsert.Text = "Insert Reference";
            this.btnDoInsert.UseVisualStyleBackColor = true;
            this.btnDoInsert.Click += new System.EventHandler(this.btnDoInsert_Click);
            // 
            // cmbInsertRefID
            // 
            this.cmbInsertRefID.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cmbInsertRefID.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbInsertRefID.FormattingEnabled = true;
            this.cmbInsertRefID.Location = new System.Drawing.Point(72, 49);
            this.cmbInsertRefID.Name = "cmbInsertRefID";
            this.cmbInsertRefID.Size = new System.Drawing.Size(505, 21);
            this.cmbInsertRefID.TabIndex = 2;
            this.cmbInsertRefID.SelectedIndexChanged += new System.EventHandler(this.cmbInsertRefID_SelectedIndexChanged);
            // 
            // cmbInsertRefCat
            // 
            this.cmbInsertRefCat.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cmbInsertRefCat.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbInsertRefCat.FormattingEnabled = true;
            this.cmbInsertRefCat.Location = new System.Drawing.Point(72, 20);
            this.cmbInsertRefCat.Name = "cmbInsertRefCat";
            this.cmbInsertRefCat.Size = new System.Drawing.Size(505, 21);
            this.cmbInsertRefCat.TabIndex = 2;
            this.cmbInsertRefCat.SelectedIndexChanged += new System.EventHandler(this.cmbInsertRefCat_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(15, 54);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(51, 13);
            this.label4.TabIndex = 1;
            this.label4.Text = "LocalID";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(10, 23);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(57, 13);
            this.label5.TabIndex = 1;
            this.label5.Text = "Category";
            // 
            // txtAddID
            // 
            this.txtAddID.Location = new System.Drawing.Point(364, 79);
            this.txtAddID.Name = "txtAddID";
            this.txtAddID.Size = new System.Drawing.Size(100, 20);
            this.txtAddID.TabIndex = 35;
            this.txtAddID.Visible = false;
            // 
            // btnInsertReference
            // 
            this.btnInsertReference.Location = new System.Drawing.Point(474, 81);
            this.btnInsertReference.Name = "btnInsertReference";
            this.btnInsertReference.Size = new System.Drawing.Size(103, 23);
            this.btnInsertReference.TabIndex = 34;
            this.btnInsertReference.Text = "Insert Reference";
            this.btnInsertReference.UseVisualStyleBackColor = true;
            this.btnInsertReference.Click += new System.EventHandler(this.btnInsertReference_Click);
            // 
            // btnNextUnsaved
            // 
            this.btnNextUnsaved.Location = new System.Drawing.Point(180, 81);
            this.btnNextUnsaved.Name = "btnNextUnsaved";
            this.btnNextUnsaved.Size = new System.Drawing.Size(86, 23);
            this.btnNextUnsaved.TabIndex = 4;
            this.btnNextUnsaved.Text = "Next Unsaved";
            this.btnNextUnsaved.UseVisualStyleBackColor = true;
            this.btnNextUnsaved.Click += new System.EventHandler(this.btnSort_Click);
            // 
            // btnLoadDialogue
            // 
            this.btnLoadDialogue.Enabled = false;
            this.btnLoadDialogue.Location = new System.Drawing.Point(99, 81);
            this.btnLoadDialogue.Name = "btnLoadDialogue";
            this.btnLoadDialogue.Size = new System.Drawing.Size(75, 23);
            this.btnLoadDialogue.TabIndex = 3;
            this.btnLoadDialogue.Text = "Load";
            this.btnLoadDialogue.UseVisualStyleBackColor = true;
            this.btnLoadDialogue.Visible = false;
            this.btnLoadDialogue.Click += new System.EventHandler(this.btnLoadDialogue_Click);
            // 
            // btnSaveDialogue
            // 
            this.btnSaveDialogue.Location = new System.Drawing.Point(18, 81);
            this.btnSaveDialogue.Name = "btnSaveDialogue";
            this.btnSaveDialogue.Size = new System.Drawing.Size(75, 23);
            this.btnSaveDialogue.TabIndex = 3;
            this.btnSaveDialogue.Text = "Save";
            this.btnSaveDialogue.UseVisualStyleBackColor = true;
            this.btnSaveDialogue.Click += new System.EventHandler(this.btnSaveDialogue_Click);
            // 
            // cmbDialogueID
            // 
            this.cmbDialogueID.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cmbDialogueID.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbDialogueID.FormattingEnabled = true;
            this.cmbDialogueID.Location = new System.Drawing.Point(72, 49);
            this.cmbDialogueID.Name = "cmbDialogueID";
            this.cmbDialogueID.Size = new System.Drawing.Size(505, 21);
            this.cmbDialogueID.TabIndex = 2;
            this.cmbDialogueID.SelectedIndexChanged += new System.EventHandler(this.cmbDialogueID_SelectedIndexChanged);
            this.cmbDialogueID.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbDialogueID_KeyDown);
            // 
            // cmbRegionID
            // 
            this.cmbRegionID.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cmbRegionID.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbRegionID.FormattingEnabled = true;
            this.cmbRegionID.Location = new System.Drawing.Point(72, 20);
            this.cmbRegionID.Name = "cmbRegionID";
            this.cmbRegionID.Size = new System.Drawing.Size(505, 21);
            this.cmbRegionID.TabIndex = 2;
            this.cmbRegionID.SelectedIndexChanged += new System.EventHandler(this.cmbRegionID_SelectedIndexChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(15, 54);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(51, 13);
            this.label10.TabIndex = 1;
            this.label10.Text = "LocalID";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(10, 23);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(57, 13);
            this.label9.TabIndex = 1;
            this.label9.Text = "Category";
            // 
            // btnDeleteRegion
            // 
            this.btnDeleteRegion.Location = new System.Drawing.Point(926, 29);
            this.btnDeleteRegion.Name = "btnDeleteRegion";
            this.btnDeleteRegion.Size = new System.Drawing.Size(46, 22);
            this.btnDeleteRegion.TabIndex = 0;
            this.btnDeleteRegion.Text = "Delete";
            this.btnDeleteRegion.UseVisualStyleBackColor = true;
            this.btnDeleteRegion.Visible = false;
            this.btnDeleteRegion.Click += new System.EventHandler(this.btnDeleteRegion_Click);
            // 
            // btnDeleteDialogue
            // 
            this.btnDeleteDialogue.Location = new System.Drawing.Point(978, 29);
            this.btnDeleteDialogue.Name = "btnDeleteDialogue";
            this.btnDeleteDialogue.Size = new System.Drawing.Size(46, 22);
            this.btnDeleteDialogue.TabIndex = 0;
            this.btnDeleteDialogue.Text = "Delete";
            this.btnDeleteDialogue.UseVisualStyleBackColor = true;
            this.btnDeleteDialogue.Visible = false;
            this.btnDeleteDialogue.Click += new System.EventHandler(this.btnDeleteDialogue_Click);
            // 
            // btnSaveAll
            // 
            this.btnSaveAll.Location = new System.Drawing.Point(21, 28);
            this.btnSaveAll.Name = "btnSaveAll";
            this.btnSaveAll.Size = new System.Drawing.Size(89, 23);
            this.btnSaveAll.TabIndex = 26;
            this.btnSaveAll.Text = "Save Project";
            this.btnSaveAll.UseVisualStyleBackColor = true;
            this.btnSaveAll.Click += new System.EventHandler(this.btnSaveAll_Click);
            // 
            // btnLoadAll
            // 
            this.btnLoadAll.Location = new System.Drawing.Point(116, 28);
            this.btnLoadAll.Name = "btnLoadAll";
            this.btnLoadAll.Size = new System.Drawing.Size(87, 23);
            this.btnLoadAll.TabIndex = 26;
            this.btnLoadAll.Text = "Load Project";
            this.btnLoadAll.UseVisualStyleBackColor = true;
            this.btnLoadAll.Click += new System.EventHandler(this.btnLoadAll_Click);
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.FileName = "newLanguage.vtf";
            this.saveFileDialog1.Filter = "Elnetor Text File|*.vtf";
            this.saveFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.saveFileDialog1_FileOk);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "Elnetor Text File|*.vtf";
            this.openFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog1_FileOk);
            // 
            // btnClearDialogue
            // 
            this.btnClearDialogue.Location = new System.Drawing.Point(722, 34);
            this.btnClearDialogue.Name = "btnClearDialogue";
            this.btnClearDialogue.Size = new System.Drawing.Size(75, 23);
            this.btnClearDialogue.TabIndex = 27;
            this.btnClearDialogue.Text = "Clear";
            this.btnClearDialogue.UseVisualStyleBackColor = true;
            this.btnClearDialogue.Visible = false;
            this.btnClearDialogue.Click += new System.EventHandler(this.btnClearDialogue_Click);
            // 
            // changeForm
            // 
            this.changeForm.Location = new System.Drawing.Point(641, 34);
            this.changeForm.Name = "changeForm";
            this.changeForm.Size = new System.Drawing.Size(75, 23);
            this.changeForm.TabIndex = 28;
            this.changeForm.Text = "Change";
            this.changeForm.UseVisualStyleBackColor = true;
            this.changeForm.Visible = false;
            this.changeForm.Click += new System.EventHandler(this.changeForm_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.chkAutoCopy);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.cmbLanguage);
            this.groupBox2.Controls.Add(this.chkAutoShow);
            this.groupBox2.Location = new System.Drawing.Point(21, 348);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(277, 89);
            this.groupBox2.TabIndex = 29;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Options";
            // 
            // chkAutoCopy
            // 
            this.chkAutoCopy.AutoSize = true;
            this.chkAutoCopy.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkAutoCopy.Location = new System.Drawing.Point(24, 52);
            this.chkAutoCopy.Name = "chkAutoCopy";
            this.chkAutoCopy.Size = new System.Drawing.Size(112, 17);
            this.chkAutoCopy.TabIndex = 3;
            this.chkAutoCopy.Text = "Auto Copy English";
            this.chkAutoCopy.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(21, 22);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(35, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Type";
            // 
            // cmbLanguage
            // 
            this.cmbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLanguage.FormattingEnabled = true;
            this.cmbLanguage.Location = new System.Drawing.Point(67, 19);
            this.cmbLanguage.Name = "cmbLanguage";
            this.cmbLanguage.Size = new System.Drawing.Size(186, 21);
            this.cmbLanguage.TabIndex = 1;
            this.cmbLanguage.SelectedIndexChanged += new System.EventHandler(this.cmbLanguage_SelectedIndexChanged);
            // 
            // chkAutoShow
            // 
            this.chkAutoShow.AutoSize = true;
            this.chkAutoShow.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkAutoShow.Checked = true;
            this.chkAutoShow.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAutoShow.Location = new System.Drawing.Point(206, 66);
            this.chkAutoShow.Name = "chkAutoShow";
            this.chkAutoShow.Size = new System.Drawing.Size(60, 17);
            this.chkAutoShow.TabIndex = 0;
            this.chkAutoShow.Text = "AutoFill";
            this.chkAutoShow.UseVisualStyleBackColor = true;
            this.chkAutoShow.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(439, 332);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 13);
            this.label2.TabIndex = 30;
            this.label2.Text = "Notes";
            // 
            // txtNotes
            // 
            this.txtNotes.Location = new System.Drawing.Point(316, 348);
            this.txtNotes.Name = "txtNotes";
            this.txtNotes.Size = new System.Drawing.Size(288, 89);
            this.txtNotes.TabIndex = 31;
            this.txtNotes.Text = "";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.lblInfo);
            this.groupBox3.Location = new System.Drawing.Point(21, 443);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(277, 103);
            this.groupBox3.TabIndex = 32;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Info";
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.Location = new System.Drawing.Point(13, 20);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(43, 13);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = "infomos";
            // 
            // targetTextBox
            // 
            this.targetTextBox.Location = new System.Drawing.Point(1203, 588);
            this.targetTextBox.Name = "targetTextBox";
            this.targetTextBox.Size = new System.Drawing.Size(39, 55);
            this.targetTextBox.TabIndex = 2;
            this.targetTextBox.Text = "";
            // 
            // sourceTextBox
            // 
            this.sourceTextBox.Location = new System.Drawing.Point(316, 182);
            this.sourceTextBox.Name = "sourceTextBox";
            this.sourceTextBox.Size = new System.Drawing.Size(288, 145);
            this.sourceTextBox.TabIndex = 1;
            this.sourceTextBox.Text = "";
            this.sourceTextBox.TextChanged += new System.EventHandler(this.sourceTextBox_TextChanged);
            // 
            // formMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1264, 558);
            this.Controls.Add(this.grpInsertReference);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.txtNotes);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnDeleteDialogue);
            this.Controls.Add(this.btnDeleteRegion);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.changeForm);
            this.Controls.Add(this.btnClearDialogue);
            this.Controls.Add(this.btnLoadAll);
            this.Controls.Add(this.btnSaveAll);
            this.Controls.Add(this.groupBox7);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.pctSurface);
            this.Controls.Add(this.ConvertFrom);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.ConvertTo);
            this.Controls.Add(this.button5);
            this.Controls.Add(this.targetTextBox);
            this.Controls.Add(this.sourceTextBox);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "formMain";
            this.Text = "MiscText Translate Tool - Secrets of Grindea";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.onFormClose);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pctSurface)).EndInit();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxWidth)).EndInit();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.grpInsertReference.ResumeLayout(false);
            this.grpInsertReference.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
