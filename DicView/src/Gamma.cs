using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DicView
{
    /// <summary>
    /// Ventana no modal del realce de contraste: guarda la tabla de conversión (LUT) de 8 a 8 bits
    /// y dibuja el histograma de grises de la imagen con la curva de la tabla encima.
    /// </summary>
    public class Gamma : Form
    {
        private byte[] tabla_lut = new byte[256];
        private int tipo_realce = 0;
        private IContainer components;
        private PictureBox pictureBoxHistograma;

        /// <summary>
        /// La ventana principal queda como dueña, así esta ventana se mantiene delante de ella.
        /// </summary>
        public Gamma(Form ventana_principal)
        {
            this.InitializeComponent();
            this.Owner = ventana_principal;
        }

        /// <summary>
        /// 0 realce lineal, 1 realce sigma. Vale para las tablas generadas después.
        /// </summary>
        public void SetTipoRealce(int tipo)
        {
            this.tipo_realce = tipo;
        }

        /// <summary>
        /// Recta salida = pendiente·entrada − desplazamiento; en modo sigma el valor de la recta v
        /// pasa por 255/(1 + e^(−(v − 127.5)/32)). Se redondea y se recorta a 0..255. Cada llamada
        /// crea una tabla nueva, así la que devolvió GetLUT antes no cambia.
        /// </summary>
        public void GenerarLUT(double pendiente, double desplazamiento)
        {
            byte[] tabla = new byte[256];
            for (int i = 0; i < 256; i++)
            {
                double valor = pendiente * i - desplazamiento;
                if (this.tipo_realce == 1)
                {
                    valor = 255.0 / (1.0 + Math.Exp(-(valor - 127.5) / 32.0));
                }
                valor = Math.Round(valor);
                tabla[i] = (byte)Math.Max(0.0, Math.Min(255.0, valor));
            }
            this.tabla_lut = tabla;
        }

        public byte[] GetLUT()
        {
            return this.tabla_lut;
        }

        /// <summary>
        /// El histograma se calcula al momento, así el llamador puede liberar la imagen después.
        /// El gris de cada píxel es el promedio de sus tres canales. Las barras van en escala
        /// logarítmica respecto de la más alta, para que un fondo negro grande no aplaste al resto.
        /// </summary>
        public void GenerarGamma(Bitmap imagen)
        {
            int[] histograma = new int[256];
            BitmapData datos = imagen.LockBits(new Rectangle(0, 0, imagen.Width, imagen.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            byte[] pixeles = new byte[datos.Stride * datos.Height];
            Marshal.Copy(datos.Scan0, pixeles, 0, pixeles.Length);
            imagen.UnlockBits(datos);
            for (int y = 0; y < datos.Height; y++)
            {
                for (int x = 0; x < datos.Width; x++)
                {
                    int p = y * datos.Stride + x * 3;
                    histograma[(pixeles[p] + pixeles[p + 1] + pixeles[p + 2]) / 3]++;
                }
            }
            int maximo = 1;
            foreach (int cuenta in histograma)
            {
                maximo = Math.Max(maximo, cuenta);
            }

            int alto = this.pictureBoxHistograma.Height;
            Bitmap grafico = new Bitmap(256, alto);
            using (Graphics g = Graphics.FromImage(grafico))
            {
                g.Clear(Color.Black);
                for (int i = 0; i < 256; i++)
                {
                    int barra = (int)(Math.Log(1 + histograma[i]) * (alto - 1) / Math.Log(1 + maximo));
                    if (barra > 0)
                    {
                        g.DrawLine(Pens.Gray, i, alto - 1, i, alto - 1 - barra);
                    }
                }
                Point[] curva = new Point[256];
                for (int i = 0; i < 256; i++)
                {
                    curva[i] = new Point(i, alto - 1 - this.tabla_lut[i] * (alto - 1) / 255);
                }
                g.DrawLines(Pens.Red, curva);
            }
            Image anterior = this.pictureBoxHistograma.Image;
            this.pictureBoxHistograma.Image = grafico;
            if (anterior != null)
            {
                anterior.Dispose();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pictureBoxHistograma = new PictureBox();
            ((ISupportInitialize)this.pictureBoxHistograma).BeginInit();
            this.SuspendLayout();
            this.pictureBoxHistograma.BackColor = Color.Black;
            this.pictureBoxHistograma.Location = new Point(4, 4);
            this.pictureBoxHistograma.Name = "pictureBoxHistograma";
            this.pictureBoxHistograma.Size = new Size(256, 128);
            this.pictureBoxHistograma.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBoxHistograma.TabIndex = 0;
            this.pictureBoxHistograma.TabStop = false;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(264, 136);
            this.Controls.Add(this.pictureBoxHistograma);
            this.ControlBox = false;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Gamma";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Realce de contraste";
            ((ISupportInitialize)this.pictureBoxHistograma).EndInit();
            this.ResumeLayout(false);
        }
    }
}
