/*
 * Lets a user edit a pattern's mask bits on a copy, shown in an image view, and write that copy
 * back into the caller's pattern on request. The caller sets Pattern, and optionally the two user
 * overlays, before the form loads. OnLoad clones Pattern into backupPattern, shows the clone in
 * the view built by InitializePost, and sets up the view's OverlayPatternModify overlay. The radio
 * buttons, pen-size combos and the Detail property grid all edit that overlay, and each handler
 * pushes its change to the others and refreshes the view. Magnification is kept in step between
 * numericUpDownMag and the view: MagChanged pushes the box value to the view, and ImageView_Paint
 * copies the view's value back.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using FVIL.Data;
using FVIL.GDI;

namespace FVIL.Forms
{
    public partial class PatternModifyForm : Form
    {
        /// <summary>
        /// Caller's pattern; in this form only OnButtonSave writes into it, so closing without
        /// saving leaves it as it was.
        /// </summary>
        private CFviPattern m_Pattern = null;
        /// <summary>
        /// Working copy that the view displays; OnLoad replaces it with a clone of Pattern.
        /// </summary>
        private CFviPattern backupPattern = null;

        /// <summary>
        /// Created once in InitializePost; the public property has no setter.
        /// </summary>
        private CFviImageView m_ImageView = null;
        public CFviPattern Pattern { get { return m_Pattern; } set { m_Pattern = value; } }
        public CFviImageView ImageView { get { return m_ImageView; } }

        /// <summary>
        /// Optional overlay; when it is null at load, its Basic-tab check box is disabled and its
        /// handlers return early.
        /// </summary>
        private CFviOverlay m_UserOverlayForGuid = null;
        public CFviOverlay UserOverlayForGuid { get { return m_UserOverlayForGuid; } set { m_UserOverlayForGuid = value; } }

        private CFviOverlay m_UserOverlayForDraw = null;
        public CFviOverlay UserOverlayForDraw { get { return m_UserOverlayForDraw; } set { m_UserOverlayForDraw = value; } }

        public PatternModifyForm()
        {
            // InitializePost must run after InitializeComponent because it adds the view to
            // splitter.Panel2, which InitializeComponent creates.
            this.InitializePre();
            this.InitializeComponent();
            this.InitializePost();
        }
        /// <summary>
        /// Pre-INI
        /// </summary>
        private void InitializePre()
        {
        }
        /// <summary>
        /// Post-INI
        /// </summary>
        private void InitializePost()
        {
            this.Pattern = new CFviPattern();
            this.backupPattern = new CFviPattern();
            this.m_ImageView = new CFviImageView();

            m_ImageView.EnableMouseGrip = true;
            m_ImageView.EnableScrollBar = true;
            m_ImageView.FocusMode = FocusMode.Enter;
            // Each repaint feeds the view's magnification back to numericUpDownMag.
            m_ImageView.Paint += ImageView_Paint;
            m_ImageView.Dock = DockStyle.Fill;
            this.splitter.Panel2.Controls.Add(m_ImageView);
        }
        /// <summary>
        /// Window Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnLoad(object sender, EventArgs e)
        {
            radioButtonModeNormal.Checked = false;
            radioButtonModePen.Checked = true;
            radioButtonModeEraser.Checked = false;
            checkBoxViewGrid.Checked = false;
            checkBoxViewAscope.Checked = false;
            // Index 4 is "11" in both lists, and each assignment raises OnSelectPenSize. The first
            // call sees no height selected, so the height text is empty, parses to 0 and is raised
            // to 1, giving a cursor size of 11x1. The second call gives 11x11.
            comboModeWidth.SelectedIndex = 4;
            comboModeHeight.SelectedIndex = 4;

            this.propertyOverlay.SelectedObject = this.ImageView.Display.OverlayPatternModify;

            if (this.Pattern != null)
            {
                // The clone isolates edits from the caller's pattern until Save.
                this.backupPattern = (CFviPattern)this.Pattern.Clone();

                this.ImageView.Image = this.backupPattern;
                // The box starts at 1.0, so the view opens at actual size.
                this.ImageView.Display.Magnification = (double)this.numericUpDownMag.Value;
            }
            // back buffer size
            this.ImageView.Display.BackBufferSize = Screen.PrimaryScreen.Bounds.Size;

            if (this.UserOverlayForGuid != null)
            {
                this.ImageView.Display.Overlays.Add(this.UserOverlayForGuid);
                // The box is ticked if either flag is set. Ticking it raises CheckedChanged, which
                // then sets both flags. For example, Active true and Enable false ends with both
                // true. If both flags start false, the box stays unchecked and no event fires.
                this.checkUserOverlayForGuide.Checked = this.UserOverlayForGuid.Active || this.UserOverlayForGuid.Enable;
                this.propertyUserOverlayForGuide.SelectedObject = this.UserOverlayForGuid;
            }
            else
            {
                this.checkUserOverlayForGuide.Enabled = false;
            }
            if (this.UserOverlayForDraw != null)
            {
                this.ImageView.Display.Overlays.Add(this.UserOverlayForDraw);
                this.checkUserOverlayForDraw.Checked = this.UserOverlayForDraw.Active || this.UserOverlayForDraw.Enable;
                this.propertyUserOverlayForDraw.SelectedObject = this.UserOverlayForDraw;
            }
            else
            {
                this.checkUserOverlayForDraw.Enabled = false;
            }

            this.ImageView.Display.OverlayPatternModify.Active = true;
            this.ImageView.Display.OverlayPatternModify.Enable = false;

            this.ImageView.Display.MaskEnable = true;
            this.ImageView.Display.EssentialMaskEnable = true;

            // Both bits select All, only Mask selects Mask, and only Essential selects Essential.
            // With neither bit set, no radio is checked. Checking a radio raises
            // radioButtandMaskBit_CheckedChanged, which writes the same bits back.
            FVIL.Data.Pattern.MaskBit b = this.ImageView.Display.OverlayPatternModify.MaskBit;
            bool enableMask = (b & FVIL.Data.Pattern.MaskBit.Mask) == FVIL.Data.Pattern.MaskBit.Mask;
            bool enableEssential = (b & FVIL.Data.Pattern.MaskBit.Essential) == FVIL.Data.Pattern.MaskBit.Essential;
            if (enableMask && enableEssential)
            {
                this.radioButtonMaskBitAll.Checked = true;
            }
            else if (enableMask)
            {
                this.radioButtonMaskBitMask.Checked = true;
            }
            else if (enableEssential)
            {
                this.radioButtonMaskBitEssential.Checked = true;
            }
        }
        private void OnButtonClose(object sender, EventArgs e)
        {
            this.Close();
        }
        private void OnButtonSave(object sender, EventArgs e)
        {
            // Copies the edited clone into the caller's pattern and leaves the form open. Option
            // is then reset to 0.
            this.Pattern.CopyFrom(this.backupPattern);
            this.Pattern.Option = 0;
        }
        /// <summary>
        /// Main form redraw Update Magnification 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImageView_Paint(object sender, PaintEventArgs e)
        {
            // Keeps the view inside the box's range of 0.01 to 32. If the view is zoomed to 40, it
            // is set to 32 and repainted, and the next paint takes the else branch. Writing Value
            // raises ValueChanged, and so MagChanged, only when the value actually changes, so
            // this loop ends.
            double mag = this.ImageView.Display.Magnification;
            if (mag < (double)this.numericUpDownMag.Minimum)
            {
                this.ImageView.Display.Magnification = (double)this.numericUpDownMag.Minimum;
                this.ImageView.Refresh();
            }
            else if (mag > (double)this.numericUpDownMag.Maximum)
            {
                this.ImageView.Display.Magnification = (double)this.numericUpDownMag.Maximum;
                this.ImageView.Refresh();
            }
            else
            {
                this.numericUpDownMag.Value = (decimal)mag;
            }
        }
        /// <summary>
        /// Magnification setting change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MagChanged(object sender, EventArgs e)
        {
            this.ImageView.Display.Magnification = (double)this.numericUpDownMag.Value;
            this.ImageView.Refresh();
        }
        /// <summary>
        /// Magnification buttton action
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonViewActual_Click(object sender, EventArgs e)
        {
            this.ImageView.Display.Magnification = 1.0d;
            this.ImageView.Refresh();
        }
        /// <summary>
        /// Magnification buttton action
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonViewReduce_Click(object sender, EventArgs e)
        {
            // The view's new magnification reaches numericUpDownMag through ImageView_Paint when
            // the view next paints.
            this.ImageView.DoReduce(true);
        }
        /// <summary>
        /// Magnification buttton action
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonViewExpand_Click(object sender, EventArgs e)
        {
            this.ImageView.DoExpand(true);
        }
        /// <summary>
        /// Grid view ON /OFF
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxViewGrid_Click(object sender, EventArgs e)
        {
            // Hooked to Click rather than CheckedChanged, so OnLoad's Checked = false does not run
            // it. The grid toggles Enable, while the Ascope handler toggles Active.
            this.ImageView.Display.OverlayGrid.Enable = this.checkBoxViewGrid.Checked;
            this.ImageView.Refresh();
        }
        /// <summary>
        /// ASCope view ON /OFF
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxViewAscope_Click(object sender, EventArgs e)
        {
            this.ImageView.Display.OverlayAscope.Active = this.checkBoxViewAscope.Checked;
            this.ImageView.Refresh();
        }
        /// <summary>
        /// Mode change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnModeChange(object sender, EventArgs e)
        {
            // Pen and Eraser activate the overlay with that cursor mode. Any other sender (Normal)
            // only deactivates it and keeps the last cursor mode. The property grid is refreshed
            // so it shows the new values.
            CFviDrawPatternModify overlay = this.ImageView.Display.OverlayPatternModify;
            if (overlay == null) return;

            if (object.ReferenceEquals(sender, this.radioButtonModePen))
            {
                overlay.Active = true;
                overlay.MaskCursorMode = MaskCursorMode.Pen;
            }
            else if (object.ReferenceEquals(sender, this.radioButtonModeEraser))
            {
                overlay.Active = true;
                overlay.MaskCursorMode = MaskCursorMode.Eraser;
            }
            else
            {
                overlay.Active = false;
            }

            this.ImageView.Refresh();
            this.propertyOverlay.Refresh();
        }
        /// <summary>
        /// Pen size changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSelectPenSize(object sender, EventArgs e)
        {
            int w = 1;
            int h = 1;
            // A failed parse sets the out value to 0, which the checks below raise to 1, so the
            // cursor is never smaller than 1x1.
            int.TryParse(comboModeWidth.Text, out w);
            int.TryParse(comboModeHeight.Text, out h);
            if (w < 1) w = 1;
            if (h < 1) h = 1;

            CFviDrawPatternModify pen = this.ImageView.Display.OverlayPatternModify;
            if (pen != null)
            {
                pen.MaskCursorSize = new Size(w, h);
            }

            this.propertyOverlay.Refresh();
        }
        /// <summary>
        /// Mask bit changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButtonMaskBit_CheckedChanged(object sender, EventArgs e)
        {
            // Both the radio being unchecked and the one being checked raise this handler. Each
            // run rebuilds both bits from all three radios, so the final MaskBit is the same
            // either way. If no radio is checked, both bits are cleared.
            bool mask = false;
            bool essential = false;
            if (this.radioButtonMaskBitAll.Checked)
            {
                mask = essential = true;
            }
            else if (this.radioButtonMaskBitMask.Checked)
            {
                mask = true;
            }
            else if (this.radioButtonMaskBitEssential.Checked)
            {
                essential = true;
            }
            if (mask)
            {
                // Only the Mask and Essential bits are set or cleared; any other bits in MaskBit
                // are left as they are.
                this.ImageView.Display.OverlayPatternModify.MaskBit |= FVIL.Data.Pattern.MaskBit.Mask;
            }
            else
            {
                this.ImageView.Display.OverlayPatternModify.MaskBit &= ~FVIL.Data.Pattern.MaskBit.Mask;
            }
            if (essential)
            {
                this.ImageView.Display.OverlayPatternModify.MaskBit |= FVIL.Data.Pattern.MaskBit.Essential;
            }
            else
            {
                this.ImageView.Display.OverlayPatternModify.MaskBit &= ~FVIL.Data.Pattern.MaskBit.Essential;
            }

            this.ImageView.Refresh();
            this.propertyOverlay.Refresh();
        }
        /// <summary>
        /// Copies edits made in the Detail grid back into the radios. Setting Checked does not
        /// raise Click, so OnModeChange is not re-entered here.
        /// </summary>
        private void propertyOverlay_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            CFviDrawPatternModify pen = this.ImageView.Display.OverlayPatternModify;
            MaskCursorMode cursorMode = pen.MaskCursorMode;

            this.radioButtonModeNormal.Checked = !pen.Active;
            this.radioButtonModePen.Checked = (pen.Active && (cursorMode == MaskCursorMode.Pen));
            this.radioButtonModeEraser.Checked = (pen.Active && (cursorMode == MaskCursorMode.Eraser));

            FVIL.Data.Pattern.MaskBit bit = pen.MaskBit;
            // Exact equality is used here, unlike the bit tests in OnLoad, so MaskBit must equal
            // one of the three values for its radio to be checked.
            this.radioButtonMaskBitMask.Checked = (bit == FVIL.Data.Pattern.MaskBit.Mask);
            this.radioButtonMaskBitEssential.Checked = (bit == FVIL.Data.Pattern.MaskBit.Essential);
            this.radioButtonMaskBitAll.Checked = (bit == FVIL.Data.Pattern.MaskBit.All);

            this.ImageView.Refresh();
        }
        private void checkUserOverlayForGuid_CheckedChanged(object sender, EventArgs e)
        {
            // One check box drives both Active and Enable, so after any toggle the two flags are
            // equal.
            if (this.UserOverlayForGuid == null) return;
            this.UserOverlayForGuid.Active = this.checkUserOverlayForGuide.Checked;
            this.UserOverlayForGuid.Enable = this.checkUserOverlayForGuide.Checked;
            this.ImageView.Refresh();
        }
        private void checkUserOverlayForDraw_CheckedChanged(object sender, EventArgs e)
        {
            if (this.UserOverlayForDraw == null) return;
            this.UserOverlayForDraw.Active = this.checkUserOverlayForDraw.Checked;
            this.UserOverlayForDraw.Enable = this.checkUserOverlayForDraw.Checked;
            this.ImageView.Refresh();
        }
        private void propertyUserOverlayForGuid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // Redraws so edits made in the user overlay's property grid show at once.
            this.ImageView.Refresh();
        }
        private void propertyUserOverlayForDraw_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            this.ImageView.Refresh();
        }
    }
}
