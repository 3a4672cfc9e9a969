using System;
using System.Drawing;
using System.Windows.Forms;

namespace LanviNo
{
    /// <summary>
    /// The tool's only window: once shown it renews the installation and logs every step in a
    /// read-only RichTextBox, then stays open until it is closed.
    /// </summary>
    class MainForm : Form
    {
        private readonly RichTextBox textBox = new RichTextBox();

        public MainForm()
        {
            Text = RccConstants.TOOL_NAME;
            ClientSize = new Size(760, 480);
            textBox.Dock = DockStyle.Fill;
            textBox.ReadOnly = true;
            Controls.Add(textBox);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            textBox.Text = RccConstants.MSG_BEGIN;
            try
            {
                new KeyStoreUpdater(textBox).Excecute();
                AddLine(RccConstants.MSG_SUCCESS);
                AddLine(RccConstants.MSG_NEED_TO_RESTART);
            }
            catch (Exception ex)
            {
                AddLine(ex.Message);
                AddLine(RccConstants.MSG_FAILURE);
            }
        }

        private void AddLine(String text)
        {
            textBox.Text = textBox.Text + Environment.NewLine + text;
        }
    }
}
