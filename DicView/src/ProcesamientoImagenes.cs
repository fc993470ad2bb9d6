using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace DicView
{
    /// <summary>
    /// Operaciones de dibujo del lado C#: nombres y cursor de las vistas previas, imágenes
    /// RAW-PF05 y los búferes RGB (ancho × alto × 3) del overlay de mediciones.
    /// </summary>
    class ProcesamientoImagenes
    {
        /// <summary>
        /// Escribe el nombre del archivo en la parte inferior de la vista previa.
        /// </summary>
        public void MostrarNombreImagen(Bitmap imagen, string nombre, Color color)
        {
            using (Graphics g = Graphics.FromImage(imagen))
            using (Font fuente = new Font("Tahoma", 7))
            using (Brush pincel = new SolidBrush(color))
            {
                SizeF tamano = g.MeasureString(nombre, fuente);
                g.DrawString(nombre, fuente, pincel, 2, imagen.Height - tamano.Height - 1);
            }
        }

        /// <summary>
        /// Enmarca la vista previa cuando su casilla es la seleccionada.
        /// </summary>
        public void PaintCursor(int ancho, int alto, int seleccionado, int indice, Color color, PaintEventArgs e)
        {
            if (seleccionado != indice)
            {
                return;
            }
            using (Pen lapiz = new Pen(color, 3))
            {
                e.Graphics.DrawRectangle(lapiz, 1, 1, ancho - 3, alto - 3);
            }
        }

        /// <summary>
        /// Un RAW-PF05 es un byte de gris por píxel, filas de arriba abajo, sin cabecera; lo que
        /// le falte a un archivo corto queda negro.
        /// </summary>
        public unsafe Bitmap RAW_PF05ABitmap(byte[] datos, int ancho, int alto)
        {
            Bitmap imagen = new Bitmap(ancho, alto, PixelFormat.Format24bppRgb);
            BitmapData bits = imagen.LockBits(new Rectangle(0, 0, ancho, alto), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
            for (int y = 0; y < alto; y++)
            {
                byte* fila = (byte*)bits.Scan0 + y * bits.Stride;
                for (int x = 0; x < ancho; x++)
                {
                    int i = y * ancho + x;
                    byte gris = i < datos.Length ? datos[i] : (byte)0;
                    fila[x * 3] = gris;
                    fila[x * 3 + 1] = gris;
                    fila[x * 3 + 2] = gris;
                }
            }
            imagen.UnlockBits(bits);
            return imagen;
        }

        /// <summary>
        /// Marca un punto relleno de 5 × 5 píxeles centrado en (x, y).
        /// </summary>
        public void AgregarPuntoOverlay(byte[] buffer, int ancho, int alto, int x, int y, Color color)
        {
            for (int dy = -2; dy <= 2; dy++)
            {
                for (int dx = -2; dx <= 2; dx++)
                {
                    PintarPixel(buffer, ancho, alto, x + dx, y + dy, color);
                }
            }
        }

        /// <summary>
        /// Traza la recta de (x0, y0) a (x1, y1).
        /// </summary>
        public void AgregarRectaOverlay(byte[] buffer, int ancho, int alto, int x0, int y0, int x1, int y1, Color color)
        {
            int pasos = Math.Max(Math.Abs(x1 - x0), Math.Abs(y1 - y0));
            for (int i = 0; i <= pasos; i++)
            {
                double t = pasos == 0 ? 0 : (double)i / pasos;
                PintarPixel(buffer, ancho, alto, (int)Math.Round(x0 + (x1 - x0) * t), (int)Math.Round(y0 + (y1 - y0) * t), color);
            }
        }

        /// <summary>
        /// Escribe el texto en negro sobre un recuadro del color dado, con su esquina superior
        /// izquierda en (x, y).
        /// </summary>
        public unsafe void GenerarTextoOverlayConFondo(string texto, byte[] buffer, int ancho, int alto, int x, int y, Font fuente, Color color)
        {
            Size tamano = TextRenderer.MeasureText(texto, fuente);
            using (Bitmap rotulo = new Bitmap(tamano.Width, tamano.Height, PixelFormat.Format24bppRgb))
            {
                using (Graphics g = Graphics.FromImage(rotulo))
                {
                    g.Clear(color);
                    g.DrawString(texto, fuente, Brushes.Black, 0, 0);
                }
                for (int fy = 0; fy < rotulo.Height; fy++)
                {
                    for (int fx = 0; fx < rotulo.Width; fx++)
                    {
                        Color pixel = rotulo.GetPixel(fx, fy);
                        // El negro es transparente en el overlay: el texto se escribe en gris muy oscuro.
                        PintarPixel(buffer, ancho, alto, x + fx, y + fy, pixel.R + pixel.G + pixel.B == 0 ? Color.FromArgb(1, 1, 1) : pixel);
                    }
                }
            }
        }

        public void CopiarBuffer(byte[] destino, byte[] origen)
        {
            Array.Copy(origen, destino, Math.Min(origen.Length, destino.Length));
        }

        public void BorrarBuffer(byte[] buffer, int longitud)
        {
            Array.Clear(buffer, 0, Math.Min(longitud, buffer.Length));
        }

        // Pinta un píxel del búfer RGB; lo que cae fuera de la imagen se descarta.
        private void PintarPixel(byte[] buffer, int ancho, int alto, int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= ancho || y >= alto)
            {
                return;
            }
            int i = (y * ancho + x) * 3;
            buffer[i] = color.R;
            buffer[i + 1] = color.G;
            buffer[i + 2] = color.B;
        }
    }
}
