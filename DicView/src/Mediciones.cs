/*
 * The caller enables or disables Medir and Deshacer through the two setters before showing the
 * form. Each choice button stores its code in tipo_medicion and closes the form. Cancelar, which
 * is also the form's CancelButton so Escape triggers it, closes without storing a code.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DicView
{
    /// <summary>
    /// Menú de mediciones. El llamador lee tipo_medicion al cerrarse: −1 sin elección, 0 calibrar,
    /// 1 medir una distancia, 2 deshacer la última medición.
    /// </summary>
    public class Mediciones : Form
    {
        /// <summary>
        /// Public so the caller can read it after the form closes. It keeps -1 unless a choice
        /// button ran.
        /// </summary>
        public int tipo_medicion = -1;
        private IContainer components;
        private Button buttonCalibrar;
        private Button buttonMedir;
        private Button buttonDeshacer;
        private Button buttonCancelar;

        public Mediciones()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Medir solo se ofrece cuando ya hay una calibración (factor mayor que 0).
        /// </summary>
        public void SetFactorCalibracionAnterior(double factor)
        {
            // A factor of 0 or below disables the button, so the caller never receives code 1
            // without a prior calibration.
            this.buttonMedir.Enabled = factor > 0;
        }

        public void SetHabilitarDeshacer(bool habilitar)
        {
            this.buttonDeshacer.Enabled = habilitar;
        }

        private void buttonCalibrar_Click(object sender, EventArgs e)
        {
            this.tipo_medicion = 0;
            this.Close();
        }

        private void buttonMedir_Click(object sender, EventArgs e)
        {
            this.tipo_medicion = 1;
            this.Close();
        }

        private void buttonDeshacer_Click(object sender, EventArgs e)
        {
            this.tipo_medicion = 2;
            this.Close();
        }

        private void buttonCancelar_Click(object sender, EventArgs e)
        {
            // Does not touch tipo_medicion, so a fresh form reports -1 here.
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.buttonCalibrar = new Button();
            this.buttonMedir = new Button();
            this.buttonDeshacer = new Button();
            this.buttonCancelar = new Button();
            this.SuspendLayout();
            this.buttonCalibrar.Location = new Point(12, 12);
            this.buttonCalibrar.Name = "buttonCalibrar";
            this.buttonCalibrar.Size = new Size(170, 25);
            this.buttonCalibrar.TabIndex = 0;
            this.buttonCalibrar.Text = "&Calibrar";
            this.buttonCalibrar.UseVisualStyleBackColor = true;
            this.buttonCalibrar.Click += new EventHandler(this.buttonCalibrar_Click);
            this.buttonMedir.Location = new Point(12, 43);
            this.buttonMedir.Name = "buttonMedir";
            this.buttonMedir.Size = new Size(170, 25);
            this.buttonMedir.TabIndex = 1;
            this.buttonMedir.Text = "&Medir distancia";
            this.buttonMedir.UseVisualStyleBackColor = true;
            this.buttonMedir.Click += new EventHandler(this.buttonMedir_Click);
            this.buttonDeshacer.Location = new Point(12, 74);
            this.buttonDeshacer.Name = "buttonDeshacer";
            this.buttonDeshacer.Size = new Size(170, 25);
            this.buttonDeshacer.TabIndex = 2;
            this.buttonDeshacer.Text = "&Deshacer última medición";
            this.buttonDeshacer.UseVisualStyleBackColor = true;
            this.buttonDeshacer.Click += new EventHandler(this.buttonDeshacer_Click);
            this.buttonCancelar.Location = new Point(12, 115);
            this.buttonCancelar.Name = "buttonCancelar";
            this.buttonCancelar.Size = new Size(170, 25);
            this.buttonCancelar.TabIndex = 3;
            this.buttonCancelar.Text = "C&ancelar";
            this.buttonCancelar.UseVisualStyleBackColor = true;
            this.buttonCancelar.Click += new EventHandler(this.buttonCancelar_Click);
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancelar;
            this.ClientSize = new Size(194, 152);
            this.Controls.Add(this.buttonCancelar);
            this.Controls.Add(this.buttonDeshacer);
            this.Controls.Add(this.buttonMedir);
            this.Controls.Add(this.buttonCalibrar);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Mediciones";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Mediciones";
            this.ResumeLayout(false);
        }
    }
}
