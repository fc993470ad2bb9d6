/*
 * Shows medical images in a WinForms panel that is found by its native window handle, and copies
 * the same images into caller buffers. The sources are DICOM pixel exports, BMP or JPEG files,
 * headerless RAW-PF05 files and AVI frames. The Set... calls only store state: LUT, zoom, offsets,
 * filter, subtraction mask, measurement layer and overlay texts. Dibujar reads that state when it
 * draws, so a change shows up only on the next Mostrar... call. SetHandleVentana and both window
 * sizes must be set before anything is drawn. One lock guards the measurement layer, the open AVI
 * and the last canvas, and the Paint handler redraws that canvas.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ProcesamientoImagenes
{
    /// <summary>
    /// Biblioteca propia del visor que dibuja su panel principal. Cada Mostrar... convierte la
    /// fuente a 8 bits, aplica sustracción, LUT y filtro, la escala por el zoom en su corrimiento
    /// sobre negro, dibuja encima las mediciones y el texto, y lo pone en el panel de una vez.
    /// Los Get... convierten la fuente tal cual. Los textos llegan como sbyte* en ANSI.
    /// </summary>
    public unsafe class ProcesarImagenes
    {
        /// <summary>
        /// Each RAW-PF05 image is 640 × 574 = 367,360 bytes of grey.
        /// </summary>
        private const int ancho_pf05 = 640, alto_pf05 = 574;

        /// <summary>
        /// Dibujar, PintarNegro, RepintarPanel, MostrarITXFrameAvi and SetBufferOverlayMediciones
        /// take this lock. C# locks are reentrant, so MostrarITXFrameAvi can call Dibujar while it
        /// holds the lock.
        /// </summary>
        private readonly object cerrojo = new object();
        private Control panel;
        private int width_ventana, height_ventana;
        /// <summary>
        /// This table is indexed by the 8-bit value after subtraction, so every index from 0 to 255
        /// is valid.
        /// </summary>
        private readonly byte[] lut = new byte[256];
        /// <summary>
        /// With 1, one image pixel fills one panel pixel. With 2, each image pixel covers a 2 × 2
        /// block.
        /// </summary>
        private float factor_zoom = 1;
        private int corrimiento_x, corrimiento_y, factor_filtro;
        /// <summary>
        /// For every flag, any nonzero value turns the feature on.
        /// </summary>
        private byte flag_sustraccion, flag_overlay_mediciones, flag_overlay, modalidad;
        /// <summary>
        /// The mask stays until it is replaced, and Dibujar uses it only when its width and height
        /// match the image.
        /// </summary>
        private Cuadro mascara;
        private byte[] overlay_mediciones;
        private int ancho_overlay, alto_overlay;
        /// <summary>
        /// The order of datos_basicos is model, study, series, institute, patient, date,
        /// dimensions, description and time. EscribirTextos reads these entries by index.
        /// </summary>
        private string[] datos_basicos = new string[9], datos_resonador = new string[5];
        private string dato_l, dato_w, dato_frame, dato_zoom, dato_filtro;
        /// <summary>
        /// The AVI is kept open between MostrarITXFrameAvi calls so that playback does not reopen
        /// the file for each frame.
        /// </summary>
        private LectorAvi avi_abierto;
        // Lo último que se dibujó, para repintarlo cuando el panel se redibuja (por ejemplo, al
        // mostrarse la ventana o al cerrarse un diálogo encima).
        private Bitmap ultimo_lienzo;

        public ProcesarImagenes()
        {
            // Starts as the identity table, so values pass through unchanged until SetLUT is
            // called.
            for (int i = 0; i < 256; i++)
            {
                lut[i] = (byte)i;
            }
        }

        private static string Texto(sbyte* texto)
        {
            // A null pointer gives an empty string. Otherwise the text is read up to its
            // terminating zero.
            return texto == null ? "" : Marshal.PtrToStringAnsi((IntPtr)texto);
        }

        #region Set...

        public void SetHandleVentana(int* handle)
        {
            panel = Control.FromHandle((IntPtr)handle);
            // Registers the repaint handler, which redraws the last canvas whenever Windows asks
            // the panel to repaint.
            panel.Paint += RepintarPanel;
        }

        private void RepintarPanel(object sender, PaintEventArgs e)
        {
            lock (cerrojo)
            {
                // After PintarNegro this is null, so nothing is drawn and the black fill is not
                // covered again.
                if (ultimo_lienzo != null)
                {
                    e.Graphics.DrawImageUnscaled(ultimo_lienzo, 0, 0);
                }
            }
        }

        public void SetWidthVentana(int ancho)
        {
            width_ventana = ancho;
        }

        public void SetHeightVentana(int alto)
        {
            height_ventana = alto;
        }

        /// <summary>
        /// Copies exactly 256 bytes, so the caller's table must hold at least that many.
        /// </summary>
        public void SetLUT(byte* tabla)
        {
            Marshal.Copy((IntPtr)tabla, lut, 0, 256);
        }

        /// <summary>
        /// Panel column x shows image column floor((x − corrimiento_x) / zoom), as computed by
        /// Indice.
        /// </summary>
        public void SetFactorZoom(float zoom)
        {
            factor_zoom = zoom;
        }

        public void SetCorrimientoImagenX(int x)
        {
            corrimiento_x = x;
        }

        public void SetCorrimientoImagenY(int y)
        {
            corrimiento_y = y;
        }

        public void SetFactorFiltro(int factor)
        {
            // A factor of 0 turns the filter off. A larger factor gives a weaker edge boost.
            factor_filtro = factor;
        }

        public void SetFlagSustraccion(byte flag)
        {
            flag_sustraccion = flag;
        }

        public int SetFrameSustraccionVideoDCM(byte* datos, int sizeX, int sizeY, int canales, int cabecera)
        {
            // Rejects a null buffer or a size that is not positive without touching the current
            // mask.
            if (datos == null || sizeX <= 0 || sizeY <= 0)
            {
                return -1;
            }
            mascara = Cuadro.DesdeBmpExportado(datos, sizeX, sizeY, canales, cabecera);
            return 0;
        }

        public int SetFrameSustraccionAvi(sbyte* ruta, int frame)
        {
            // Opens the file on its own through ConsultarAvi rather than using avi_abierto. If the
            // file or the frame cannot be read, the previous mask is kept and -1 is returned.
            var cuadro = ConsultarAvi(ruta, avi => avi.LeerFrame(frame), null);
            if (cuadro == null)
            {
                return -1;
            }
            mascara = cuadro;
            return 0;
        }

        public void SetFlagOverlayMediciones(byte flag)
        {
            flag_overlay_mediciones = flag;
        }

        public void SetBufferOverlayMediciones(byte* rgb, int ancho, int alto)
        {
            // The layer is ancho × alto × 3 bytes in RGB order; for example, 512 × 512 gives
            // 786,432 bytes. It is copied before taking the lock, so the caller may reuse its
            // buffer once this returns.
            var capa = new byte[ancho * alto * 3];
            Marshal.Copy((IntPtr)rgb, capa, 0, capa.Length);
            lock (cerrojo)
            {
                overlay_mediciones = capa;
                ancho_overlay = ancho;
                alto_overlay = alto;
            }
        }

        public void SetFlagOverlay(byte flag)
        {
            flag_overlay = flag;
        }

        public void SetDatosBasicosDicom(sbyte* modelo, sbyte* estudio, sbyte* serie, sbyte* instituto, sbyte* paciente,
            sbyte* fecha, sbyte* dimensiones, sbyte* descripcion, sbyte* hora)
        {
            // Each call replaces all nine texts, and a null pointer becomes an empty string.
            datos_basicos = new[] { Texto(modelo), Texto(estudio), Texto(serie), Texto(instituto), Texto(paciente),
                Texto(fecha), Texto(dimensiones), Texto(descripcion), Texto(hora) };
        }

        public void SetDatosResonadorDicom(sbyte* echo_train, sbyte* tr, sbyte* te, sbyte* bobina, sbyte* espesor)
        {
            datos_resonador = new[] { Texto(echo_train), Texto(tr), Texto(te), Texto(bobina), Texto(espesor) };
        }

        // 1 es resonancia magnética: sólo entonces se muestran sus datos
        public void SetModalidadDicom(byte num_modalidad)
        {
            modalidad = num_modalidad;
        }

        public void SetDatoVentanaRealceOverlay(sbyte* l, sbyte* w)
        {
            dato_l = Texto(l);
            dato_w = Texto(w);
        }

        public void SetDatoFrameOverlay(sbyte* frame)
        {
            dato_frame = Texto(frame);
        }

        public void SetDatoZoomOverlay(sbyte* zoom)
        {
            dato_zoom = Texto(zoom);
        }

        public void SetDatoFactorFiltroOverlay(sbyte* filtro)
        {
            dato_filtro = Texto(filtro);
        }

        #endregion

        #region Mostrar...

        // pixeles: DicomImage.ArrayExport("bmp"); 1 byte por píxel con corrimiento menor que 8, 3 (BGR) con 16 o más
        public void MostrarITXImagenDicom(byte* pixeles, int sizeX, int sizeY, int corrimiento, int desplazamiento, int flag)
        {
            Dibujar(Cuadro.DesdeBmpExportado(pixeles, sizeX, sizeY, corrimiento >= 16 ? 3 : 1, desplazamiento));
        }

        public void MostrarImagenITX(sbyte* ruta)
        {
            Dibujar(LeerImagen(Texto(ruta)));
        }

        public void MostrarImagenRawPF05ITX(sbyte* ruta)
        {
            Dibujar(LeerRawPF05(Texto(ruta)));
        }

        // Con flag 0 (reproducción) el AVI ya abierto se reutiliza; con 1 se vuelve a abrir
        public void MostrarITXFrameAvi(sbyte* ruta, double frame, int flag)
        {
            // The whole call holds the lock, so no other call can swap avi_abierto while a frame
            // is being read.
            lock (cerrojo)
            {
                string archivo = Texto(ruta);
                Cuadro cuadro = null;
                try
                {
                    // The AVI is reopened when flag is nonzero, when nothing is open, or when the
                    // path differs from the open one.
                    if (flag != 0 || avi_abierto == null || avi_abierto.ruta != archivo)
                    {
                        avi_abierto?.Dispose();
                        // Cleared before the constructor runs, so if opening fails the catch has
                        // nothing already disposed to dispose again.
                        avi_abierto = null;
                        avi_abierto = new LectorAvi(archivo);
                    }
                    // The frame number is truncated toward zero, so 12.9 reads frame 12.
                    cuadro = avi_abierto.LeerFrame((int)frame);
                }
                catch (Exception)
                {
                    // On any failure the reader is dropped, so the next call opens the file again.
                    // cuadro stays null, so Dibujar returns and the previous image stays on
                    // screen.
                    avi_abierto?.Dispose();
                    avi_abierto = null;
                }
                Dibujar(cuadro);
            }
        }

        public void MostrarImagenITXNegra(int anchoPanel, int altoPanel, int anchoImagen, int altoImagen)
        {
            // Only the panel size is used; the image size is ignored.
            PintarNegro(anchoPanel, altoPanel);
        }

        public void MostrarImagenITXNegraTotal(int ancho, int alto)
        {
            PintarNegro(ancho, alto);
        }

        public void BorrarFondoVentana()
        {
            PintarNegro(width_ventana, height_ventana);
        }

        private void PintarNegro(int ancho, int alto)
        {
            lock (cerrojo)
            {
                using (var g = panel.CreateGraphics())
                {
                    g.FillRectangle(Brushes.Black, 0, 0, ancho, alto);
                }
                // The last canvas is dropped so that a later Paint event does not bring the old
                // image back over the black.
                if (ultimo_lienzo != null)
                {
                    ultimo_lienzo.Dispose();
                    ultimo_lienzo = null;
                }
            }
        }

        // Sustracción (máscara − valor, mínimo 0), LUT y filtro; luego el lienzo del panel
        private void Dibujar(Cuadro cuadro)
        {
            lock (cerrojo)
            {
                // With no panel, a size that is not positive, or no image, nothing is drawn and
                // the last canvas is kept.
                if (cuadro == null || panel == null || width_ventana <= 0 || height_ventana <= 0)
                {
                    return;
                }
                bool restar = flag_sustraccion != 0 && mascara != null && mascara.ancho == cuadro.ancho && mascara.alto == cuadro.alto;
                fixed (byte* valores = cuadro.bgr, valores_mascara = restar ? mascara.bgr : null, tabla = lut)
                {
                    for (int i = 0; i < cuadro.bgr.Length; i++)
                    {
                        // The mask value minus the frame value: mask 200 and frame 150 give 50,
                        // while frame 220 gives 0. The result always stays within 0..255, so it is
                        // always a valid LUT index.
                        int valor = restar ? Math.Max(valores_mascara[i] - valores[i], 0) : valores[i];
                        // This overwrites cuadro.bgr in place, so the Cuadro passed in is changed.
                        valores[i] = tabla[valor];
                    }
                }
                if (factor_filtro != 0)
                {
                    Filtrar(cuadro, factor_filtro);
                }
                // A new canvas the size of the window is made for every draw.
                var lienzo = new Bitmap(width_ventana, height_ventana, PixelFormat.Format24bppRgb);
                Escalar(cuadro, lienzo);
                if (flag_overlay != 0)
                {
                    EscribirTextos(lienzo);
                }
                using (var g = panel.CreateGraphics())
                {
                    g.DrawImageUnscaled(lienzo, 0, 0);
                }
                // The previous canvas is released only after the new one is on screen and takes
                // its place for repaints.
                if (ultimo_lienzo != null)
                {
                    ultimo_lienzo.Dispose();
                }
                ultimo_lienzo = lienzo;
            }
        }

        // Realce de bordes: p + (4p − arriba − abajo − izquierda − derecha) / f, limitado a 0..255.
        // El borde de la imagen queda como está.
        private static void Filtrar(Cuadro cuadro, int factor)
        {
            // Neighbours are read from the unfiltered original and results go to the copy, so each
            // pixel sees only values from before the filter.
            var salida = (byte[])cuadro.bgr.Clone();
            // Bytes per row. The same channel sits 3 bytes to the left or right and one row (fila
            // bytes) above or below.
            int fila = cuadro.ancho * 3;
            fixed (byte* o = cuadro.bgr, s = salida)
            {
                for (int y = 1; y < cuadro.alto - 1; y++)
                {
                    // Skips the first and last pixel (3 bytes) of each row, as well as the first
                    // and last rows.
                    for (int i = y * fila + 3; i < (y + 1) * fila - 3; i++)
                    {
                        // Example: p = 100 with four neighbours of 80 and factor 4 gives 100 +
                        // (400 − 320) / 4 = 120. The integer division truncates toward zero.
                        int valor = o[i] + (4 * o[i] - o[i - fila] - o[i + fila] - o[i - 3] - o[i + 3]) / factor;
                        s[i] = (byte)(valor < 0 ? 0 : valor > 255 ? 255 : valor);
                    }
                }
            }
            cuadro.bgr = salida;
        }

        // Píxel de la imagen que cae en la posición del panel (relativa al corrimiento); -1 fuera
        private int Indice(int posicion, int tamanio)
        {
            // Example: with zoom 2, position 7 gives floor(3.5) = 3. A position left of or above
            // the offset gives a negative index, which is returned as it is.
            int indice = (int)Math.Floor(posicion / factor_zoom);
            return indice < tamanio ? indice : -1;
        }

        // La imagen escalada por el zoom con su esquina en el corrimiento, sobre negro, y encima
        // la capa de mediciones (RGB del tamaño de la imagen) donde no es negra
        private void Escalar(Cuadro cuadro, Bitmap lienzo)
        {
            var columnas = new int[lienzo.Width];
            for (int x = 0; x < columnas.Length; x++)
            {
                // Column indices are computed once per canvas width and reused for every row.
                columnas[x] = Indice(x - corrimiento_x, cuadro.ancho);
            }
            // The measurement layer is used only when its flag is on, a buffer exists, and its
            // size matches the image.
            bool mediciones = flag_overlay_mediciones != 0 && overlay_mediciones != null && ancho_overlay == cuadro.ancho && alto_overlay == cuadro.alto;
            var datos = lienzo.LockBits(new Rectangle(0, 0, lienzo.Width, lienzo.Height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
            fixed (byte* origen = cuadro.bgr, capa = overlay_mediciones)
            {
                for (int y = 0; y < lienzo.Height; y++)
                {
                    int fila = Indice(y - corrimiento_y, cuadro.alto);
                    // Each canvas row starts at Scan0 + y × Stride, because Stride can include
                    // padding beyond width × 3.
                    byte* salida = (byte*)datos.Scan0 + y * datos.Stride;
                    for (int x = 0; x < columnas.Length; x++, salida += 3)
                    {
                        // Computed before the range check, but used only when both indices are 0
                        // or more.
                        int i = (fila * cuadro.ancho + columnas[x]) * 3;
                        if (fila < 0 || columnas[x] < 0)
                        {
                            salida[0] = salida[1] = salida[2] = 0;
                        }
                        else if (mediciones && (capa[i] | capa[i + 1] | capa[i + 2]) != 0)
                        {
                            // The layer is RGB and the canvas stores B, G, R, so the bytes are
                            // swapped.
                            salida[0] = capa[i + 2];
                            salida[1] = capa[i + 1];
                            salida[2] = capa[i];
                        }
                        else
                        {
                            // Image bytes are already in B, G, R order and are copied as they are.
                            salida[0] = origen[i];
                            salida[1] = origen[i + 1];
                            salida[2] = origen[i + 2];
                        }
                    }
                }
            }
            lienzo.UnlockBits(datos);
        }

        // Paciente, instituto, fecha y hora (y los datos de resonancia) arriba a la izquierda;
        // modelo, descripción, estudio, serie y tamaño arriba a la derecha; frame, zoom y filtro
        // abajo a la izquierda; L y W abajo a la derecha
        private void EscribirTextos(Bitmap lienzo)
        {
            string[] d = datos_basicos;
            var arriba_izquierda = new[] { d[4], d[3], d[5], d[8] };
            // Modality 1 adds the five resonance values below patient, institute, date and time.
            if (modalidad == 1)
            {
                arriba_izquierda = new[] { d[4], d[3], d[5], d[8], datos_resonador[0], datos_resonador[1], datos_resonador[2], datos_resonador[3], datos_resonador[4] };
            }
            using (var g = Graphics.FromImage(lienzo))
            using (var fuente = new Font(FontFamily.GenericSansSerif, 9))
            {
                EscribirBloque(g, fuente, arriba_izquierda, false, false);
                // Model, description, study, series and dimensions.
                EscribirBloque(g, fuente, new[] { d[0], d[7], d[1], d[2], d[6] }, true, false);
                EscribirBloque(g, fuente, new[] { dato_frame, dato_zoom, dato_filtro }, false, true);
                EscribirBloque(g, fuente, new[] { dato_l, dato_w }, true, true);
            }
        }

        private void EscribirBloque(Graphics g, Font fuente, string[] lineas, bool derecha, bool abajo)
        {
            const int margen = 5;
            // Right-hand blocks use Far alignment at x = width − 5, so each line ends at the right
            // margin.
            var formato = new StringFormat { Alignment = derecha ? StringAlignment.Far : StringAlignment.Near };
            float x = derecha ? width_ventana - margen : margen;
            // Bottom blocks start high enough for the last line to end at the margin. For example,
            // height 600 with 2 lines of font height 15 starts at 600 − 5 − 30 = 565.
            float y = abajo ? height_ventana - margen - lineas.Length * fuente.Height : margen;
            foreach (string linea in lineas)
            {
                // A null text is drawn as empty but still takes up its line.
                g.DrawString(linea ?? "", fuente, Brushes.White, x, y, formato);
                y += fuente.Height;
            }
        }

        #endregion

        #region Get...

        public int GetWidthImagen(sbyte* ruta)
        {
            // Each Get call reads the file again. A file that cannot be read gives 0 for size and
            // -1 for channels.
            return LeerImagen(Texto(ruta))?.ancho ?? 0;
        }

        public int GetHeightImagen(sbyte* ruta)
        {
            return LeerImagen(Texto(ruta))?.alto ?? 0;
        }

        public int GetCanalesImagen(sbyte* ruta)
        {
            return LeerImagen(Texto(ruta))?.Canales() ?? -1;
        }

        public int GetBmpToBitmap(sbyte* ruta, byte* destino)
        {
            // Returns 0 after copying, or -1 when the image cannot be read.
            return CopiarCuadro(LeerImagen(Texto(ruta)), destino);
        }

        public int GetRawPF05ToBitmap(sbyte* ruta, byte* destino)
        {
            return CopiarCuadro(LeerRawPF05(Texto(ruta)), destino);
        }

        public int GetDCMToBitmap(byte* datos, int sizeX, int sizeY, int corrimiento, int cabecera, byte* destino)
        {
            return CopiarCuadro(Cuadro.DesdeBmpExportado(datos, sizeX, sizeY, corrimiento >= 16 ? 3 : 1, cabecera), destino);
        }

        public int GetWidthAvi(sbyte* ruta)
        {
            return ConsultarAvi(ruta, avi => avi.ancho, 0);
        }

        public int GetHeightAvi(sbyte* ruta)
        {
            // Reported as positive even when the stored height is negative.
            return ConsultarAvi(ruta, avi => Math.Abs(avi.alto), 0);
        }

        public int GetCanalesAvi(sbyte* ruta)
        {
            // 8-bit AVIs report one channel; any other bit depth reports 3.
            return ConsultarAvi(ruta, avi => avi.bits == 8 ? 1 : 3, -1);
        }

        // Un AVI que no se puede leer no tiene frames
        public int GetNumeroFramesAvi(sbyte* ruta)
        {
            return ConsultarAvi(ruta, avi => avi.NumeroFrames, 0);
        }

        // Frames por segundo, de los microsegundos por frame de la cabecera
        public double GetFramesRateAvi(sbyte* ruta)
        {
            // Example: 40,000 µs per frame gives 25 fps. The division is done in double, so a
            // value of 0 gives infinity rather than the error value.
            return ConsultarAvi(ruta, avi => 1000000.0 / avi.micro_seg_por_frame, -1.0);
        }

        public int GetFrameAviToBitmap(sbyte* ruta, byte* destino, int frame)
        {
            // Opens and closes the file for each frame, unlike MostrarITXFrameAvi, which keeps it
            // open.
            return ConsultarAvi(ruta, avi => CopiarCuadro(avi.LeerFrame(frame), destino), -1);
        }

        #endregion

        #region Lectura de archivos

        private static int CopiarCuadro(Cuadro cuadro, byte* destino)
        {
            if (cuadro == null)
            {
                return -1;
            }
            cuadro.CopiarA(destino);
            return 0;
        }

        // BMP o JPEG; null si no se puede leer
        private static Cuadro LeerImagen(string ruta)
        {
            try
            {
                // The Bitmap is disposed right after conversion, which releases the file that GDI+
                // keeps locked while the Bitmap is alive.
                using (var imagen = new Bitmap(ruta))
                {
                    return Cuadro.DesdeBitmap(imagen);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        // RAW-PF05: 640×574 bytes de gris, filas de arriba abajo, sin cabecera; lo que falta queda negro
        private static Cuadro LeerRawPF05(string ruta)
        {
            var pixeles = new byte[ancho_pf05 * alto_pf05];
            try
            {
                byte[] archivo = File.ReadAllBytes(ruta);
                // A shorter file leaves the remaining pixels at zero (black). A longer one is cut
                // to 367,360 bytes.
                Array.Copy(archivo, pixeles, Math.Min(archivo.Length, pixeles.Length));
            }
            catch (Exception)
            {
                return null;
            }
            fixed (byte* inicio = pixeles)
            {
                return Cuadro.DesdeFilas(inicio, ancho_pf05, alto_pf05, ancho_pf05, false, 1, null);
            }
        }

        // Abre el AVI para una consulta y lo cierra; valor_error si no se puede leer
        private static T ConsultarAvi<T>(sbyte* ruta, Func<LectorAvi, T> consulta, T valor_error)
        {
            try
            {
                // Any exception, from opening the file or from the query itself, becomes
                // valor_error.
                using (var avi = new LectorAvi(Texto(ruta)))
                {
                    return consulta(avi);
                }
            }
            catch (Exception)
            {
                return valor_error;
            }
        }

        #endregion
    }
}
