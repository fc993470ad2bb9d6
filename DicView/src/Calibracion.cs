/*
 * Modal dialog that turns a line measured in image pixels into a millimetres-per-pixel factor. The
 * caller passes the pixel length, the user types the real length in mm, and Aceptar stores mm
 * divided by pixels. Invalid input keeps the dialog open. The caller reads the factor with
 * GetConstanteCalibracion once the dialog closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DicView
{
    /// <summary>
    /// Pide la longitud real, en mm, de la recta trazada sobre la imagen y da los mm por píxel.
    /// </summary>
    public class Calibracion : Form
    {
        private double distancia_pixeles;
        /// <summary>
        /// Stays −1 unless Aceptar accepts a valid length, so −1 means no calibration was made.
        /// </summary>
        private double constante_calibracion = -1;
        private IContainer components;
        private Label label1;
        private Label labelDistancia;
        private Label label2;
        private TextBox textBoxMilimetros;
        private Button buttonAceptar;
        private Button buttonCancelar;

        /// <summary>
        /// distancia es la longitud de la recta en píxeles de la imagen.
        /// </summary>
        public Calibracion(double distancia)
        {
            // The form is built before the label is filled in, because labelDistancia does not
            // exist until then.
            this.InitializeComponent();
            this.distancia_pixeles = distancia;
            // Shown with two decimals; 25.456 appears as "25.46 píxeles", while the unrounded
            // value is kept for the division.
            this.labelDistancia.Text = distancia.ToString("0.00") + " píxeles";
        }

        /// <summary>
        /// Milímetros por píxel, por ejemplo 5 mm sobre 25 px da 0.2. −1 si se canceló.
        /// </summary>
        public double GetConstanteCalibracion()
        {
            return this.constante_calibracion;
        }

        /// <summary>
        /// Un dato vacío, no numérico o no positivo se avisa y la ventana sigue abierta.
        /// </summary>
        private void buttonAceptar_Click(object sender, EventArgs e)
        {
            double milimetros;
            // Parses with the current culture's number format, so the decimal separator depends on
            // the system settings; zero and negative values are rejected.
            if (!double.TryParse(this.textBoxMilimetros.Text, out milimetros) || milimetros <= 0)
            {
                MessageBox.Show("Ingrese una longitud en mm mayor que cero.", "Calibración", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // For example, 10 mm over a 40 px line gives 0.25 mm per pixel.
            this.constante_calibracion = milimetros / this.distancia_pixeles;
            this.Close();
        }

        private void buttonCancelar_Click(object sender, EventArgs e)
        {
            // Leaves the factor at −1.
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// AcceptButton is Aceptar, so Enter runs the same validation as clicking it.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.labelDistancia = new Label();
            this.label2 = new Label();
            this.textBoxMilimetros = new TextBox();
            this.buttonAceptar = new Button();
            this.buttonCancelar = new Button();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new Size(124, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Distancia en la imagen:";
            this.labelDistancia.AutoSize = true;
            this.labelDistancia.Location = new Point(150, 15);
            this.labelDistancia.Name = "labelDistancia";
            this.labelDistancia.Size = new Size(70, 13);
            this.labelDistancia.TabIndex = 1;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 44);
            this.label2.Name = "label2";
            this.label2.Size = new Size(132, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Distancia real (mm):";
            this.textBoxMilimetros.Location = new Point(150, 41);
            this.textBoxMilimetros.Name = "textBoxMilimetros";
            this.textBoxMilimetros.Size = new Size(100, 20);
            this.textBoxMilimetros.TabIndex = 3;
            this.textBoxMilimetros.TextAlign = HorizontalAlignment.Center;
            this.buttonAceptar.Location = new Point(94, 76);
            this.buttonAceptar.Name = "buttonAceptar";
            this.buttonAceptar.Size = new Size(75, 25);
            this.buttonAceptar.TabIndex = 4;
            this.buttonAceptar.Text = "&Aceptar";
            this.buttonAceptar.UseVisualStyleBackColor = true;
            this.buttonAceptar.Click += new EventHandler(this.buttonAceptar_Click);
            this.buttonCancelar.Location = new Point(175, 76);
            this.buttonCancelar.Name = "buttonCancelar";
            this.buttonCancelar.Size = new Size(75, 25);
            this.buttonCancelar.TabIndex = 5;
            this.buttonCancelar.Text = "&Cancelar";
            this.buttonCancelar.UseVisualStyleBackColor = true;
            this.buttonCancelar.Click += new EventHandler(this.buttonCancelar_Click);
            this.AcceptButton = this.buttonAceptar;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancelar;
            this.ClientSize = new Size(264, 113);
            this.Controls.Add(this.buttonCancelar);
            this.Controls.Add(this.buttonAceptar);
            this.Controls.Add(this.textBoxMilimetros);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.labelDistancia);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Calibracion";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Calibración";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
