/*
 * Fixed-size modal dialog showing the program name and a version string chosen by the caller. The
 * only action closes it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DicView
{
    /// <summary>
    /// Nombre del programa y la versión que recibe.
    /// </summary>
    public class AcercaDe : Form
    {
        private IContainer components;
        private Label labelNombre;
        private Label labelVersion;
        private Label label1;
        private Button buttonAceptar;

        public AcercaDe(string version)
        {
            this.InitializeComponent();
            // Must come after InitializeComponent, which creates labelVersion; "1.2" shows as
            // "Versión 1.2".
            this.labelVersion.Text = "Versión " + version;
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
        /// AcceptButton and CancelButton are both the single button, so Enter and Esc both close
        /// the dialog.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelNombre = new Label();
            this.labelVersion = new Label();
            this.label1 = new Label();
            this.buttonAceptar = new Button();
            this.SuspendLayout();
            this.labelNombre.Font = new Font("Microsoft Sans Serif", 18f, FontStyle.Bold);
            this.labelNombre.Location = new Point(12, 15);
            this.labelNombre.Name = "labelNombre";
            this.labelNombre.Size = new Size(256, 32);
            this.labelNombre.TabIndex = 1;
            this.labelNombre.Text = "DicView";
            this.labelNombre.TextAlign = ContentAlignment.MiddleCenter;
            this.labelVersion.Location = new Point(12, 52);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new Size(256, 16);
            this.labelVersion.TabIndex = 2;
            this.labelVersion.TextAlign = ContentAlignment.MiddleCenter;
            this.label1.Location = new Point(12, 72);
            this.label1.Name = "label1";
            this.label1.Size = new Size(256, 16);
            this.label1.TabIndex = 3;
            this.label1.Text = "Visor de imágenes DICOM";
            this.label1.TextAlign = ContentAlignment.MiddleCenter;
            this.buttonAceptar.Location = new Point(102, 100);
            this.buttonAceptar.Name = "buttonAceptar";
            this.buttonAceptar.Size = new Size(75, 25);
            this.buttonAceptar.TabIndex = 0;
            this.buttonAceptar.Text = "&Aceptar";
            this.buttonAceptar.UseVisualStyleBackColor = true;
            this.buttonAceptar.Click += new EventHandler(this.buttonAceptar_Click);
            this.AcceptButton = this.buttonAceptar;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonAceptar;
            this.ClientSize = new Size(280, 137);
            this.Controls.Add(this.buttonAceptar);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.labelNombre);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AcercaDe";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Acerca de DicView";
            this.ResumeLayout(false);
        }
    }
}
