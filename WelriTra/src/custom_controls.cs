using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace WelriTra;

/// <summary>
/// Text box that shows grey hint text while empty, using the edit control's cue banner message.
/// </summary>
public class CueTextBox : TextBox
{
    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    extern static IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);
    string mCue;

    public string Cue
    {
        get { return mCue; }
        set { mCue = value; updateCue(); }
    }
    private void updateCue()
    {
        // The message needs a native handle; a cue set before the handle exists is applied in
        // OnHandleCreated.
        if (!this.IsHandleCreated) return;
        IntPtr mem = Marshal.StringToHGlobalUni(mCue ?? "");
        // Passing 1 keeps the cue visible while the box has focus; the memory is freed straight
        // after because the send call is synchronous.
        SendMessage(this.Handle, 0x1501, (IntPtr)1, mem);
        Marshal.FreeHGlobal(mem);
    }
    protected override void OnHandleCreated(EventArgs e)
    {
        base.OnHandleCreated(e);
        updateCue();
    }
}
/// <summary>
/// Lets callers stop repainting during bulk edits; every BeginUpdate needs a matching EndUpdate or
/// the box stays frozen.
/// </summary>
class MyRichTextBox : RichTextBox
{
    private const int WM_SETREDRAW = 0xB;

    [DllImport("user32.dll")]
    private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);

    public void BeginUpdate()
    {
        SendMessage(this.Handle, WM_SETREDRAW, IntPtr.Zero, IntPtr.Zero);
    }

    public void EndUpdate()
    {
        SendMessage(this.Handle, WM_SETREDRAW, new IntPtr(1), IntPtr.Zero);
        this.Invalidate();

    }

    /// <summary>
    /// The colour of the selected character, given as the named colour of that value (Black, not
    /// the box's WindowText), as the Windows control gives it. Mono's own getter gives the colour
    /// of the character before when the selection ends the text, and Empty across a line break, so
    /// the colour is read from the selection's RTF: the colour table entry named by the last \cf
    /// before the text (the first entry without one), or the fore colour when there is no table.
    /// </summary>
    public new Color SelectionColor
    {
        get
        {
            string sRtf = SelectedRtf;
            int iColour = 0;
            foreach (Match xWord in Regex.Matches(sRtf.Substring(sRtf.IndexOf(@"\pard")), @"\G\\([a-z]+)(\d*) ?"))
            {
                if (xWord.Groups[1].Value == "cf")
                    iColour = int.Parse(xWord.Groups[2].Value);
            }
            Color cColor = ForeColor;
            Match xTable = Regex.Match(sRtf, @"\{\\colortbl ([^}]*)\}");
            if (xTable.Success)
            {
                Match xEntry = Regex.Matches(xTable.Groups[1].Value, @"\\red(\d+)\\green(\d+)\\blue(\d+);")[iColour];
                cColor = Color.FromArgb(int.Parse(xEntry.Groups[1].Value), int.Parse(xEntry.Groups[2].Value), int.Parse(xEntry.Groups[3].Value));
            }
            foreach (KnownColor enKnown in Enum.GetValues(typeof(KnownColor)))
            {
                Color cKnown = Color.FromKnownColor(enKnown);
                if (!cKnown.IsSystemColor && cKnown.ToArgb() == cColor.ToArgb())
                    return cKnown;
            }
            return cColor;
        }
        set { base.SelectionColor = value; }
    }
}
