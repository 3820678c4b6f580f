/*
 * Lists the .lua files of one folder in a drop-down, shows the chosen file's text in an editable
 * box and writes that text back over the same file on Save. Choosing an entry, including the first
 * one the constructor picks, raises SelectedIndexChanged and so reloads the box. Each file step
 * reports its exception through GeneralStuff.ErrorMessage instead of letting it escape.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace FlashbackDLL
{
    public class CodeEditorForm : Form
    {
        string dir;

        public CodeEditorForm(string dir)
        {
            InitializeComponent();
            // dir has to be set before SelectedIndex below, because that assignment fires
            // ScriptChanged at once, and ScriptChanged combines dir with the chosen name.
            this.dir = dir;
            try
            {
                foreach (string file in Directory.GetFiles(dir, "*.lua"))
                {
                    scriptBox.Items.Add(Path.GetFileName(file));
                }
                if (scriptBox.Items.Count > 0) scriptBox.SelectedIndex = 0;
            }
            catch (Exception e)
            {
                GeneralStuff.ErrorMessage(e);
            }
        }

        private void ScriptChanged(object sender, EventArgs args)
        {
            try
            {
                codeBox.Text = File.ReadAllText(Path.Combine(dir, (string)scriptBox.SelectedItem));
            }
            catch (Exception e)
            {
                GeneralStuff.ErrorMessage(e);
            }
        }

        private void SaveClicked(object sender, EventArgs args)
        {
            try
            {
                // Overwrites the whole file with the box's text; edits not saved are lost when
                // another script is chosen, since ScriptChanged reloads the box.
                File.WriteAllText(Path.Combine(dir, (string)scriptBox.SelectedItem), codeBox.Text);
            }
            catch (Exception e)
            {
                GeneralStuff.ErrorMessage(e);
            }
        }

        private void PasteClicked(object sender, EventArgs args)
        {
            codeBox.Paste();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vis Designer
        private System.ComponentModel.IContainer components;
        private ToolStrip toolStrip;
        private ToolStripComboBox scriptBox;
        private ToolStripButton saveButton;
        private ToolStripButton pasteButton;
        private TextBox codeBox;

        private void InitializeComponent()
        {
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.scriptBox = new System.Windows.Forms.ToolStripComboBox();
            this.saveButton = new System.Windows.Forms.ToolStripButton();
            this.pasteButton = new System.Windows.Forms.ToolStripButton();
            this.codeBox = new System.Windows.Forms.TextBox();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.scriptBox,
            this.saveButton,
            this.pasteButton});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Renderer = new FlashbackDLL.Renderer();
            this.toolStrip.Size = new System.Drawing.Size(584, 25);
            this.toolStrip.TabIndex = 0;
            // 
            // scriptBox
            // 
            this.scriptBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.scriptBox.Name = "scriptBox";
            this.scriptBox.Size = new System.Drawing.Size(200, 25);
            this.scriptBox.SelectedIndexChanged += new System.EventHandler(this.ScriptChanged);
            // 
            // saveButton
            // 
            this.saveButton.Image = global::FlashbackDLL.Properties.Resources.disk;
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(51, 22);
            this.saveButton.Text = "Save";
            this.saveButton.Click += new System.EventHandler(this.SaveClicked);
            // 
            // pasteButton
            // 
            this.pasteButton.Image = global::FlashbackDLL.Properties.Resources.clipboard_paste;
            this.pasteButton.Name = "pasteButton";
            this.pasteButton.Size = new System.Drawing.Size(55, 22);
            this.pasteButton.Text = "Paste";
            this.pasteButton.Click += new System.EventHandler(this.PasteClicked);
            // 
            // codeBox
            // 
            this.codeBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.codeBox.Location = new System.Drawing.Point(0, 25);
            this.codeBox.Multiline = true;
            this.codeBox.Name = "codeBox";
            this.codeBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.codeBox.Size = new System.Drawing.Size(584, 336);
            this.codeBox.TabIndex = 1;
            this.codeBox.WordWrap = false;
            // 
            // CodeEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 361);
            this.Controls.Add(this.codeBox);
            this.Controls.Add(this.toolStrip);
            this.Name = "CodeEditorForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Flashback Code Editor";
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
