using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace ProcesamientoImagenes
{
    /// <summary>
    /// Una imagen en memoria, 8 bits por canal: BGR, filas de arriba abajo y sin relleno.
    /// Toda fuente (DICOM, BMP/JPEG, RAW-PF05, AVI) se convierte a esta forma.
    /// </summary>
    internal unsafe class Cuadro
    {
        public readonly int ancho, alto;
        public byte[] bgr;

        public Cuadro(int ancho, int alto)
        {
            this.ancho = ancho;
            this.alto = alto;
            bgr = new byte[ancho * alto * 3];
        }

        // Filas de 1 byte por píxel (gris, o índice de la paleta BGRA si la hay) o de 3 (BGR)
        public static Cuadro DesdeFilas(byte* inicio, int ancho, int alto, int paso, bool abajo_arriba, int bytes_pixel, byte[] paleta)
        {
            var cuadro = new Cuadro(ancho, alto);
            fixed (byte* destino = cuadro.bgr)
            {
                for (int y = 0; y < alto; y++)
                {
                    byte* fila = inicio + paso * (abajo_arriba ? alto - 1 - y : y);
                    byte* salida = destino + y * ancho * 3;
                    if (bytes_pixel == 3)
                    {
                        Buffer.MemoryCopy(fila, salida, ancho * 3, ancho * 3);
                        continue;
                    }
                    for (int x = 0; x < ancho; x++, salida += 3)
                    {
                        int valor = fila[x];
                        if (paleta == null)
                        {
                            salida[0] = salida[1] = salida[2] = (byte)valor;
                        }
                        else if (valor * 4 + 2 < paleta.Length)
                        {
                            salida[0] = paleta[valor * 4];
                            salida[1] = paleta[valor * 4 + 1];
                            salida[2] = paleta[valor * 4 + 2];
                        }
                    }
                }
            }
            return cuadro;
        }

        // Un frame de DicomImage.ArrayExport("bmp"): la cabecera y las filas de abajo arriba, sin
        // relleno.
        public static Cuadro DesdeBmpExportado(byte* datos, int ancho, int alto, int bytes_pixel, int cabecera)
        {
            return DesdeFilas(datos + cabecera, ancho, alto, ancho * bytes_pixel, true, bytes_pixel, null);
        }

        // Cualquier Bitmap, convertido a 24 bits por GDI+
        public static Cuadro DesdeBitmap(Bitmap imagen)
        {
            var datos = imagen.LockBits(new Rectangle(0, 0, imagen.Width, imagen.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            try
            {
                return DesdeFilas((byte*)datos.Scan0, imagen.Width, imagen.Height, datos.Stride, false, 3, null);
            }
            finally
            {
                imagen.UnlockBits(datos);
            }
        }

        // Escribe el cuadro en un bitmap de 24 bits bloqueado por el llamador (filas rellenas a 4 bytes)
        public void CopiarA(byte* destino)
        {
            int paso = (ancho * 3 + 3) & ~3;
            fixed (byte* origen = bgr)
            {
                for (int y = 0; y < alto; y++)
                {
                    Buffer.MemoryCopy(origen + y * ancho * 3, destino + y * paso, ancho * 3, ancho * 3);
                }
            }
        }

        // 1 si todos los píxeles son grises (R = G = B), 3 si no
        public int Canales()
        {
            for (int i = 0; i < bgr.Length; i += 3)
            {
                if (bgr[i] != bgr[i + 1] || bgr[i + 1] != bgr[i + 2])
                {
                    return 3;
                }
            }
            return 1;
        }
    }
}
