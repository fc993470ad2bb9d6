/*
 * Resizable dialog showing a caller-supplied text, such as a full DICOM attribute dump, in a
 * read-only multiline box. The box keeps long lines unwrapped and scrolls both ways.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DicView
{
    /// <summary>
    /// Listado completo de los atributos DICOM, en un cuadro de solo lectura con barras de
    /// desplazamiento.
    /// </summary>
    public class InformacionCompletaDicom : Form
    {
        private IContainer components;
        private TextBox textBoxInformacion;
        private Button buttonAceptar;

        public InformacionCompletaDicom(string texto)
        {
            this.InitializeComponent();
            this.textBoxInformacion.Text = texto;
            // Clears the selection and puts the caret at the start, so the view opens at the top
            // of the text.
            this.textBoxInformacion.Select(0, 0);
        }

        private void buttonAceptar_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// A monospace font without word wrap keeps column layouts aligned. The anchors let the box
        /// grow with the window, and Esc closes it.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBoxInformacion = new TextBox();
            this.buttonAceptar = new Button();
            this.SuspendLayout();
            this.textBoxInformacion.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxInformacion.BackColor = SystemColors.Window;
            this.textBoxInformacion.Font = new Font(FontFamily.GenericMonospace, 9f);
            this.textBoxInformacion.Location = new Point(12, 12);
            this.textBoxInformacion.Multiline = true;
            this.textBoxInformacion.Name = "textBoxInformacion";
            this.textBoxInformacion.ReadOnly = true;
            this.textBoxInformacion.ScrollBars = ScrollBars.Both;
            this.textBoxInformacion.Size = new Size(600, 400);
            this.textBoxInformacion.TabIndex = 1;
            this.textBoxInformacion.WordWrap = false;
            this.buttonAceptar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonAceptar.Location = new Point(537, 422);
            this.buttonAceptar.Name = "buttonAceptar";
            this.buttonAceptar.Size = new Size(75, 25);
            this.buttonAceptar.TabIndex = 0;
            this.buttonAceptar.Text = "&Salir";
            this.buttonAceptar.UseVisualStyleBackColor = true;
            this.buttonAceptar.Click += new EventHandler(this.buttonAceptar_Click);
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonAceptar;
            this.ClientSize = new Size(624, 459);
            this.Controls.Add(this.buttonAceptar);
            this.Controls.Add(this.textBoxInformacion);
            this.MinimizeBox = false;
            this.Name = "InformacionCompletaDicom";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Información Completa Dicom";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
