/*
 * Checks ProcesarImagenes in two ways: images go through its display calls onto a real on-screen
 * panel and are read back with a screen capture, and its AVI, RAW-PF05 and BMP readers run on
 * files written into a temporary folder. The one-time setup creates that folder in the inherited
 * carpeta field and shows a form holding a 40×30 panel. Teardown disposes the form and deletes the
 * folder. Before each test a new processor is bound to the panel's handle and size, so LUT,
 * filter, zoom, shift, overlay and subtraction settings never carry from one test to the next.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using ProcesamientoImagenes;

namespace DicView.Pruebas
{
    /// <summary>
    /// Reglas de ProcesamientoImagenes.ProcesarImagenes: LUT, filtro, sustracción, zoom y
    /// corrimiento (leyendo el panel de la pantalla), y los lectores de AVI, RAW-PF05 y BMP
    /// sobre archivos que las pruebas escriben en una carpeta temporal.
    /// </summary>
    [TestFixture]
    public unsafe class ProcesarImagenesPruebas : ArchivosDePrueba
    {
        /// <summary>
        /// Stands for any reader call that writes pixels through a raw destination pointer and
        /// returns a status, so Leer can wrap each Get...ToBitmap method; the tests treat 0 as
        /// success and a negative value as failure.
        /// </summary>
        private delegate int Lectura(byte* destino);

        /// <summary>
        /// The processor is told this size in NuevoProcesador and LeerPanel captures exactly this
        /// area, so the zoom test can check every pixel the processor draws.
        /// </summary>
        private const int ancho_panel = 40, alto_panel = 30;
        /// <summary>
        /// The four ASCII bytes of MJPG read as one int, passed to EscribirAvi as the compression
        /// code of the MJPEG file.
        /// </summary>
        private static readonly int mjpg = BitConverter.ToInt32(Encoding.ASCII.GetBytes("MJPG"), 0);
        private Form formulario;
        private Panel panel;
        private ProcesarImagenes procesar;

        [OneTimeSetUp]
        public void CrearPanel()
        {
            // A fresh GUID-named folder keeps files from different runs apart; CerrarPanel removes
            // it with all its contents.
            carpeta = Path.Combine(Path.GetTempPath(), "pruebas_procesar_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(carpeta);
            // The form is placed by hand at the screen origin because captures copy whatever is on
            // screen at the panel's location, so the panel must be shown and not covered.
            formulario = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(0, 0), ClientSize = new Size(100, 80) };
            // The olive background is not black, so the black margins the zoom test expects must
            // come from the processor's drawing and not from the panel itself.
            panel = new Panel { Location = Point.Empty, Size = new Size(ancho_panel, alto_panel), BackColor = Color.Olive };
            formulario.Controls.Add(panel);
            formulario.Show();
            // Pumping messages for about 200 ms lets the form actually appear and paint before the
            // first capture.
            for (int i = 0; i < 20; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        [OneTimeTearDown]
        public void CerrarPanel()
        {
            formulario.Dispose();
            Directory.Delete(carpeta, true);
        }

        [SetUp]
        public void NuevoProcesador()
        {
            procesar = new ProcesarImagenes();
            // The panel's window handle goes in as a raw pointer, and the width and height match
            // the panel so the drawing fills it.
            procesar.SetHandleVentana((int*)panel.Handle);
            procesar.SetWidthVentana(ancho_panel);
            procesar.SetHeightVentana(alto_panel);
        }

        private static sbyte* Cadena(string texto)
        {
            // The reader methods take null-terminated ANSI paths, so names are converted with the
            // system ANSI code page; the accented BMP name passes through this conversion.
            return (sbyte*)Marshal.StringToHGlobalAnsi(texto);
        }

        // Muestra una imagen gris [y, x] como la da DicomImage.ArrayExport("bmp"): cabecera de
        // 1078 bytes y filas de abajo arriba sin relleno; la cabecera se cuenta como el visor
        private void MostrarDicom(byte[,] gris)
        {
            int alto = gris.GetLength(0), ancho = gris.GetLength(1);
            // 1078 is the 14-byte file header, the 40-byte info header and 256 four-byte palette
            // entries of an 8-bit BMP; only the pixel part after it is filled.
            var datos = new byte[1078 + ancho * alto];
            for (int y = 0; y < alto; y++)
            {
                for (int x = 0; x < ancho; x++)
                {
                    // Row y goes to buffer row alto − 1 − y; with 3 rows, image row 0 lands at
                    // offset 1078 + 2 × ancho.
                    datos[1078 + (alto - 1 - y) * ancho + x] = gris[y, x];
                }
            }
            fixed (byte* p = datos)
            {
                // The fifth argument is the pixel offset worked out as total length minus pixel
                // bytes, 1078 here; the array is pinned only for this call.
                procesar.MostrarITXImagenDicom(p, ancho, alto, 0, datos.Length - ancho * alto, 1);
            }
        }

        private Bitmap LeerPanel()
        {
            // Same size as the panel and 24 bits, so GetPixel returns the screen colors the
            // processor drew.
            var captura = new Bitmap(ancho_panel, alto_panel, PixelFormat.Format24bppRgb);
            using (var g = Graphics.FromImage(captura))
            {
                // PointToScreen turns the panel's top-left into screen coordinates, so the capture
                // follows the panel wherever the form is.
                g.CopyFromScreen(panel.PointToScreen(Point.Empty), Point.Empty, panel.Size);
            }
            return captura;
        }

        // Llama a un Get...ToBitmap sobre un bitmap de 24 bits bloqueado, como hace el visor
        private static Bitmap Leer(int ancho, int alto, Lectura lectura, out int resultado)
        {
            var imagen = new Bitmap(ancho, alto, PixelFormat.Format24bppRgb);
            // LockBits exposes Scan0, the memory the reader fills in the bitmap's own 24-bit
            // layout, with rows padded to four bytes.
            var datos = imagen.LockBits(new Rectangle(0, 0, ancho, alto), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
            resultado = lectura((byte*)datos.Scan0);
            // Unlocking makes the written pixels visible to GetPixel; the caller owns and disposes
            // the returned bitmap.
            imagen.UnlockBits(datos);
            return imagen;
        }

        private static byte[] Jpeg(Color color)
        {
            // A 16×8 image of one color; JPEG is lossy, so tests compare the decoded color within
            // a tolerance.
            using (var imagen = new Bitmap(16, 8))
            using (var flujo = new MemoryStream())
            {
                using (var g = Graphics.FromImage(imagen)) g.Clear(color);
                imagen.Save(flujo, ImageFormat.Jpeg);
                return flujo.ToArray();
            }
        }

        [Test]
        public void LaLutSeAplicaACadaValorYElFiltroRealzaBordes()
        {
            // LUT invertida sobre una imagen de 5×3 (filas rellenas a 8 bytes)
            var gris = new byte[3, 5];
            // Pixel i sits at row i / 5, column i % 5, with value 10 × i, from 0 to 140.
            for (int i = 0; i < 15; i++) gris[i / 5, i % 5] = (byte)(i * 10);
            byte[] lut = new byte[256];
            // Inverted table: value v is shown as 255 − v.
            for (int i = 0; i < 256; i++) lut[i] = (byte)(255 - i);
            fixed (byte* p = lut) procesar.SetLUT(p);
            MostrarDicom(gris);
            using (var captura = LeerPanel())
            {
                for (int i = 0; i < 15; i++)
                {
                    // With no zoom or shift, image pixel (x, y) is panel pixel (x, y); pixel 7 at
                    // (2, 1) holds 70 and must show 185 in green.
                    Assert.AreEqual(255 - i * 10, captura.GetPixel(i % 5, i / 5).G, "píxel " + i);
                }
            }

            // Filtro de factor 2 sobre 100 con un centro de 250: el centro satura, el vecino baja
            // a 100 + (400 − 250 − 300) / 2 = 25 y el borde queda igual; con 0 no hay filtro
            for (int i = 0; i < 256; i++) lut[i] = (byte)i;
            // The identity table makes the captured value the filter's own output.
            fixed (byte* p = lut) procesar.SetLUT(p);
            gris = new byte[5, 5];
            for (int i = 0; i < 25; i++) gris[i / 5, i % 5] = 100;
            // A 5×5 field of 100 with one bright center, so the center, its neighbour (2, 1) and
            // the corner (0, 0) each show a different case.
            gris[2, 2] = 250;
            procesar.SetFactorFiltro(2);
            MostrarDicom(gris);
            using (var captura = LeerPanel())
            {
                Assert.AreEqual(255, captura.GetPixel(2, 2).R);
                Assert.AreEqual(25, captura.GetPixel(2, 1).R);
                Assert.AreEqual(100, captura.GetPixel(0, 0).R);
            }
            // Factor 0 turns the filter off, so the same image shows the raw center value of 250.
            procesar.SetFactorFiltro(0);
            MostrarDicom(gris);
            using (var captura = LeerPanel())
            {
                Assert.AreEqual(250, captura.GetPixel(2, 2).R);
            }
        }

        [Test]
        public void ElZoomYElCorrimientoColocanLaImagenYSusMedicionesSobreNegro()
        {
            // A 2×4 image, values 10 to 80 row by row.
            var gris = new byte[2, 4];
            for (int i = 0; i < 8; i++) gris[i / 4, i % 4] = (byte)(10 * (i + 1));
            // One RGB triple per image pixel, 4 × 2 × 3 = 24 bytes; index 3 is the first byte of
            // pixel (1, 0), and the expected color shows it as red.
            var mediciones = new byte[4 * 2 * 3];
            mediciones[3] = 255;
            fixed (byte* p = mediciones) procesar.SetBufferOverlayMediciones(p, 4, 2);
            // Overlay on, zoom 2, and the image shifted 10 px right and 6 px down.
            procesar.SetFlagOverlayMediciones(1);
            procesar.SetFactorZoom(2);
            procesar.SetCorrimientoImagenX(10);
            procesar.SetCorrimientoImagenY(6);
            MostrarDicom(gris);
            using (var captura = LeerPanel())
            {
                for (int y = 0; y < alto_panel; y++)
                {
                    for (int x = 0; x < ancho_panel; x++)
                    {
                        // Inverse of the placement; >> 1 rounds toward negative infinity, so x = 9
                        // gives −1 and stays outside instead of folding onto column 0. Example: x
                        // = 13, y = 8 gives ix = 1, iy = 1, value 60.
                        int ix = (x - 10) >> 1, iy = (y - 6) >> 1;
                        // The image covers panel columns 10 to 17 and rows 6 to 9; everything else
                        // must be black.
                        bool dentro = ix >= 0 && ix < 4 && iy >= 0 && iy < 2;
                        int valor = dentro ? gris[iy, ix] : 0;
                        // Only the pixel with a nonzero overlay byte changes color: image pixel
                        // (1, 0) becomes the red block at panel x 12 to 13, y 6 to 7, while zero
                        // overlay bytes leave the gray showing.
                        Color esperado = dentro && ix == 1 && iy == 0 ? Color.FromArgb(255, 0, 0) : Color.FromArgb(valor, valor, valor);
                        Assert.AreEqual(esperado.ToArgb(), captura.GetPixel(x, y).ToArgb(), "x=" + x + " y=" + y);
                    }
                }
            }
        }

        [Test]
        public void LaSustraccionRestaElVivoDeLaMascaraDeUnAvi()
        {
            // AVI de 24 bits, 3×2 (filas de 9 bytes rellenas a 12): el frame 0 es 100 en todo,
            // el 1 tiene 30 en la fila de arriba y 120 en la de abajo
            string ruta = Path.Combine(carpeta, "sustraccion.avi");
            // Two padded rows of 12 bytes each.
            var mascara = new byte[24];
            var vivo = new byte[24];
            for (int x = 0; x < 9; x++)
            {
                // Buffer row 0 is the bottom row of the frame, so the live frame has 120 on the
                // bottom row and 30 on the top.
                mascara[x] = mascara[12 + x] = 100;
                vivo[x] = 120;
                vivo[12 + x] = 30;
            }
            // Width 3, height 2, 24 bits, compression 0, no palette, then frames 0 and 1.
            EscribirAvi(ruta, 3, 2, 24, 0, new byte[0], mascara, vivo);
            sbyte* avi = Cadena(ruta);
            // Frame 0 becomes the mask; frame 2 is past the last frame, and both it and a missing
            // file fail with a negative result.
            Assert.AreEqual(0, procesar.SetFrameSustraccionAvi(avi, 0));
            Assert.Less(procesar.SetFrameSustraccionAvi(avi, 2), 0);
            Assert.Less(procesar.SetFrameSustraccionAvi(Cadena(Path.Combine(carpeta, "no_existe.avi")), 0), 0);

            procesar.SetFlagSustraccion(1);
            procesar.MostrarITXFrameAvi(avi, 1.0, 0);
            using (var captura = LeerPanel())
            {
                // Top-left: mask 100 minus live 30 gives 70; bottom-right: 100 minus 120 would be
                // −20 and shows as 0.
                Assert.AreEqual(70, captura.GetPixel(0, 0).B);
                Assert.AreEqual(0, captura.GetPixel(2, 1).B);
            }
            // With subtraction off, the raw live frame shows 30 on top and 120 below, which
            // confirms the bottom-up row order.
            procesar.SetFlagSustraccion(0);
            procesar.MostrarITXFrameAvi(avi, 1.0, 0);
            using (var captura = LeerPanel())
            {
                Assert.AreEqual(30, captura.GetPixel(0, 0).B);
                Assert.AreEqual(120, captura.GetPixel(2, 1).B);
            }
        }

        [Test]
        public void ElLectorAviLeeDib8BitsConPaletaYMjpeg()
        {
            // 8 bits, 3×2, paleta i → (B 0, G i, R 255 − i); filas de abajo arriba rellenas a 4
            string ruta_dib = Path.Combine(carpeta, "dib8.avi");
            // 256 palette entries of 4 bytes each: blue, green, red and a spare byte.
            var paleta = new byte[1024];
            for (int i = 0; i < 256; i++)
            {
                paleta[i * 4 + 1] = (byte)i;
                paleta[i * 4 + 2] = (byte)(255 - i);
            }
            // Frame 0 is all zero; in frame 1 the first buffer row 4, 5, 6 is the bottom image row
            // and 1, 2, 3 is the top, each padded with one zero byte to 4.
            EscribirAvi(ruta_dib, 3, 2, 8, 0, paleta, new byte[8], new byte[] { 4, 5, 6, 0, 1, 2, 3, 0 });
            sbyte* dib = Cadena(ruta_dib);
            // Header values read back from this file: 3×2, one channel for 8-bit paletted data,
            // two frames, and 25 frames per second.
            Assert.AreEqual(3, procesar.GetWidthAvi(dib));
            Assert.AreEqual(2, procesar.GetHeightAvi(dib));
            Assert.AreEqual(1, procesar.GetCanalesAvi(dib));
            Assert.AreEqual(2, procesar.GetNumeroFramesAvi(dib));
            Assert.AreEqual(25.0, procesar.GetFramesRateAvi(dib), 1e-9);
            int resultado;
            using (var frame = Leer(3, 2, d => procesar.GetFrameAviToBitmap(dib, d, 1), out resultado))
            {
                Assert.AreEqual(0, resultado);
                // Top-left holds index 1, so red 254, green 1, blue 0; bottom-right holds index 6,
                // giving 249 and 6.
                Assert.AreEqual(Color.FromArgb(254, 1, 0).ToArgb(), frame.GetPixel(0, 0).ToArgb());
                Assert.AreEqual(Color.FromArgb(249, 6, 0).ToArgb(), frame.GetPixel(2, 1).ToArgb());
            }
            // Frame 2 does not exist, so the read fails; the bitmap is discarded at once.
            Leer(3, 2, d => procesar.GetFrameAviToBitmap(dib, d, 2), out resultado).Dispose();
            Assert.Less(resultado, 0);

            // MJPEG: cada frame es un JPEG
            string ruta_mjpeg = Path.Combine(carpeta, "mjpeg.avi");
            EscribirAvi(ruta_mjpeg, 16, 8, 24, mjpg, new byte[0], Jpeg(Color.Black), Jpeg(Color.FromArgb(200, 40, 0)));
            sbyte* mjpeg = Cadena(ruta_mjpeg);
            // A file whose compression code is MJPG reports 3 channels.
            Assert.AreEqual(3, procesar.GetCanalesAvi(mjpeg));
            using (var frame = Leer(16, 8, d => procesar.GetFrameAviToBitmap(mjpeg, d, 1), out resultado))
            {
                Assert.AreEqual(0, resultado);
                Color color = frame.GetPixel(8, 4);
                // The center pixel of the decoded frame must be within 10 of 200, 40, 0 in each
                // channel.
                Assert.That(new int[] { color.R, color.G, color.B }, Is.EqualTo(new[] { 200, 40, 0 }).Within(10));
            }

            // Un archivo que no es AVI
            string ruta_mala = Path.Combine(carpeta, "malo.avi");
            // The file starts with RIFF but holds no AVI structure: width and frame count read as
            // 0, and reading a frame fails.
            File.WriteAllText(ruta_mala, "RIFF esto no es un video");
            sbyte* mala = Cadena(ruta_mala);
            Assert.AreEqual(0, procesar.GetWidthAvi(mala));
            Assert.AreEqual(0, procesar.GetNumeroFramesAvi(mala));
            Leer(3, 2, d => procesar.GetFrameAviToBitmap(mala, d, 0), out resultado).Dispose();
            Assert.Less(resultado, 0);
        }

        [Test]
        public void ElLectorRawPf05DejaNegroLoQueFaltaYFallaSinArchivo()
        {
            string ruta = Path.Combine(carpeta, "corto.raw");
            // 1290 bytes: two full rows of 640 and 10 bytes of a third; i % 251 + 1 keeps every
            // byte between 1 and 251, so any black pixel comes from the reader and not from the
            // data.
            var bytes = new byte[640 * 2 + 10];
            for (int i = 0; i < bytes.Length; i++) bytes[i] = (byte)(i % 251 + 1);
            File.WriteAllBytes(ruta, bytes);
            int resultado;
            using (var imagen = Leer(640, 574, d => procesar.GetRawPF05ToBitmap(Cadena(ruta), d), out resultado))
            {
                Assert.AreEqual(0, resultado);
                // Pixel (x, y) takes file byte y × 640 + x: (3, 1) is byte 643, and (9, 2) is byte
                // 1289, the last one; (10, 2) lies past the end and stays black.
                Assert.AreEqual(bytes[640 + 3], imagen.GetPixel(3, 1).R);
                Assert.AreEqual(bytes[640 * 2 + 9], imagen.GetPixel(9, 2).G);
                Assert.AreEqual(Color.Black.ToArgb(), imagen.GetPixel(10, 2).ToArgb());
            }
            Leer(640, 574, d => procesar.GetRawPF05ToBitmap(Cadena(Path.Combine(carpeta, "no_existe.raw")), d), out resultado).Dispose();
            Assert.Less(resultado, 0);
        }

        [Test]
        public void ElLectorBmpDaTamanioCanalesYPixelesYFallaConUnArchivoMalo()
        {
            // An accented name with a space, so a non-ASCII path goes through the ANSI conversion.
            string ruta_gris = Path.Combine(carpeta, "imágen gris.bmp");
            string ruta_color = Path.Combine(carpeta, "color.bmp");
            using (var imagen = new Bitmap(3, 2, PixelFormat.Format24bppRgb))
            {
                // Pixel i at (i % 3, i / 3) gets gray 40 × i, from 0 to 200.
                for (int i = 0; i < 6; i++) imagen.SetPixel(i % 3, i / 3, Color.FromArgb(i * 40, i * 40, i * 40));
                imagen.Save(ruta_gris, ImageFormat.Bmp);
                // Both files come from the same 24-bit bitmap and differ only in pixel (1, 1), so
                // the 1 against 3 channels below follows from that one colored pixel.
                imagen.SetPixel(1, 1, Color.FromArgb(10, 20, 30));
                imagen.Save(ruta_color, ImageFormat.Bmp);
            }
            sbyte* gris = Cadena(ruta_gris);
            Assert.AreEqual(3, procesar.GetWidthImagen(gris));
            Assert.AreEqual(2, procesar.GetHeightImagen(gris));
            Assert.AreEqual(1, procesar.GetCanalesImagen(gris));
            Assert.AreEqual(3, procesar.GetCanalesImagen(Cadena(ruta_color)));
            int resultado;
            using (var copia = Leer(3, 2, d => procesar.GetBmpToBitmap(gris, d), out resultado))
            {
                Assert.AreEqual(0, resultado);
                // Pixel (1, 0) is i = 1, gray 40, and pixel (2, 1) is i = 5, gray 200, so rows
                // come out top-down even though BMP stores them bottom-up.
                Assert.AreEqual(40, copia.GetPixel(1, 0).R);
                Assert.AreEqual(200, copia.GetPixel(2, 1).B);
            }

            string ruta_mala = Path.Combine(carpeta, "mala.bmp");
            // The file starts like a BMP but is text: width 0, a negative channel count and a
            // failed read.
            File.WriteAllText(ruta_mala, "BM esto no es una imagen");
            sbyte* mala = Cadena(ruta_mala);
            Assert.AreEqual(0, procesar.GetWidthImagen(mala));
            Assert.Less(procesar.GetCanalesImagen(mala), 0);
            Leer(3, 2, d => procesar.GetBmpToBitmap(mala, d), out resultado).Dispose();
            Assert.Less(resultado, 0);
        }
    }
}
