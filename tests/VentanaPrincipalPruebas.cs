/*
 * Drives the viewer's main window end to end. Each test writes files into the inherited carpeta
 * folder, opens the viewer with AbrirVisor, and acts on it through key, mouse, button and event
 * calls. It then checks private fields read with Campo together with pixels captured from the main
 * panel. LlenarCarpeta fills the folder with files of every kind, including an extensionless file
 * beside a DICOMDIR and an unreadable .dcm, so the mode list, previews and paging can be checked;
 * other tests write only what they need, so the window opens in the mode under test. Playback
 * advances on its own, so the video tests poll with EsperarHasta and pause with Esperar before
 * reading pixels.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NUnit.Framework;

namespace DicView.Pruebas
{
    // La ventana principal iniciada en una carpeta con cada tipo de archivo: modos, vistas previas,
    // navegación, overlay, zoom, reproducción y carga de otra carpeta.
    [TestFixture]
    public class VentanaPrincipalPruebas : VisorDePrueba
    {
        /// <summary>
        /// Side in pixels of every generated DICOM, BMP and JPEG image.
        /// </summary>
        private const int lado = 8;

        private void LlenarCarpeta()
        {
            // A single 8×8 frame of gray 100.
            EscribirDicomEstudio("a.dcm", lado, lado, 1, Frames(lado, lado, 100));
            // i % lado is the column, so every row ramps 0, 500, …, 3500 from left to right.
            ushort[] valores = Enumerable.Range(0, lado * lado).Select(i => (ushort)(i % lado * 500)).ToArray();
            // 16-bit MONOCHROME2 pixels as byte pairs produced by BitConverter in the platform's
            // byte order.
            EscribirImagen("b.dcm", lado, lado, 1, 16, "MONOCHROME2", valores.SelectMany(BitConverter.GetBytes).ToArray());
            // Four frames with grays 10, 60, 110 and 160; a multi-frame file goes to the video
            // list, not the image list.
            EscribirDicomEstudio("video.dcm", lado, lado, 4, Frames(lado, lado, 10, 60, 110, 160));
            // Una carpeta con DICOMDIR suma sus archivos sin extensión; un .dcm ilegible se salta.
            File.WriteAllText(Path.Combine(carpeta, "DICOMDIR"), "indice");
            // This file has no extension and is listed only because of the DICOMDIR beside it.
            EscribirDicomEstudio("IM0001", lado, lado, 1, Frames(lado, lado, 200));
            File.WriteAllText(Path.Combine(carpeta, "roto.dcm"), "no es DICOM");
            // Nine BMPs, imagen0 to imagen8, with grays 0 to 160 in steps of 20; that is one more
            // than the eight previews, so they fill two pages.
            for (int i = 0; i < 9; i++)
            {
                GuardarGris(string.Format("imagen{0}.bmp", i), 20 * i, ImageFormat.Bmp);
            }
            GuardarGris("foto.jpg", 128, ImageFormat.Jpeg);
            // 640 × 574 bytes of 70, the frame size the RAW-PF05 reader fills.
            File.WriteAllBytes(Path.Combine(carpeta, "placa.raw"), Enumerable.Repeat((byte)70, 640 * 574).ToArray());
            // At 4×4 and 24 bits a row is 12 bytes, already a multiple of 4; three frames of gray
            // 30, 90 and 150.
            EscribirAvi(Path.Combine(carpeta, "pelicula.avi"), 4, 4, 24, 0, new byte[0],
                Frames(4 * 3, 4, 30), Frames(4 * 3, 4, 90), Frames(4 * 3, 4, 150));
        }

        private void GuardarGris(string nombre, int gris, ImageFormat formato)
        {
            using (Bitmap imagen = new Bitmap(lado, lado, PixelFormat.Format24bppRgb))
            {
                using (Graphics g = Graphics.FromImage(imagen))
                {
                    g.Clear(Color.FromArgb(gris, gris, gris));
                }
                imagen.Save(Path.Combine(carpeta, nombre), formato);
            }
        }

        // El gris del centro del panel, donde queda la imagen al cargarla.
        private int GrisCentral()
        {
            using (Bitmap panel = LeerPanel())
            {
                // Only the red channel is read, since the test images are gray.
                return panel.GetPixel(panel.Width / 2, panel.Height / 2).R;
            }
        }

        private PictureBox Previa(int numero)
        {
            // Previews are numbered from 1, so the file at index k shows in Previa(k + 1).
            return Campo<PictureBox>("pictureBoxPrevia" + numero);
        }

        [Test]
        public void AlIniciarListaCadaTipoYMuestraLasVistasPreviasYElPrimerElemento()
        {
            LlenarCarpeta();
            AbrirVisor();

            // Only modes that have files appear, in this order; roto.dcm adds nothing.
            Assert.That(Campo<ComboBox>("comboBoxModoTrabajo").Items.Cast<string>(),
                Is.EqualTo(new[] { "Imágenes DICOM", "Videos DICOM", "BMP", "JPEG", "RAW-PF05", "AVI" }));
            // EquivalentTo ignores order; roto.dcm is left out, and video.dcm sits in the video
            // list.
            Assert.That(Campo<string[]>("dir_imagen_dcm").Select(Path.GetFileName), Is.EquivalentTo(new[] { "a.dcm", "b.dcm", "IM0001" }));
            // The three DICOM images fill previews 1 to 3, and preview 4 stays empty.
            Assert.That(Enumerable.Range(1, 4).Select(i => Previa(i).Image != null), Is.EqualTo(new[] { true, true, true, false }));
            // The window's own order, used to find which preview holds each file.
            string[] imagenes = Campo<string[]>("dir_imagen_dcm").Select(Path.GetFileName).ToArray();
            Assert.That(ElementoMostrado(), Is.EqualTo(imagenes[0]));

            // La de 16 bits se lleva a 8 por su mínimo y su máximo: oscura a la izquierda y clara a la derecha.
            Evento(Previa(Array.IndexOf(imagenes, "b.dcm") + 1), "OnClick", EventArgs.Empty);
            // The left edge of the image in the panel, and its drawn width: 8 times the zoom,
            // truncated.
            int x0 = Campo<int>("pos_imagen_x0");
            int ancho = (int)(lado * Campo<double>("factor_zoom"));
            using (Bitmap panel = LeerPanel())
            {
                // Two pixels in from the left edge, column 0 (value 0, the minimum) is near black;
                // three pixels in from the right, column 7 (3500, the maximum) is near white.
                Assert.That(panel.GetPixel(x0 + 2, panel.Height / 2).R, Is.LessThan(10));
                Assert.That(panel.GetPixel(x0 + ancho - 3, panel.Height / 2).R, Is.GreaterThan(245));
            }
            Evento(Previa(Array.IndexOf(imagenes, "IM0001") + 1), "OnClick", EventArgs.Empty);
            // The extensionless IM0001 shows its exact gray of 200.
            Assert.That(GrisCentral(), Is.EqualTo(200));
            ElegirModo("RAW-PF05");
            // The RAW plate shows 70; the JPEG is lossy, hence the tolerance of 3.
            Assert.That(GrisCentral(), Is.EqualTo(70));
            ElegirModo("JPEG");
            Assert.That(GrisCentral(), Is.EqualTo(128).Within(3));
        }

        [Test]
        public void LasPaginasMuestranOchoVistasYSeRecorrenConBotonesYFlechas()
        {
            LlenarCarpeta();
            AbrirVisor();
            ElegirModo("BMP");
            Button siguiente = Campo<Button>("buttonPaginaSiguiente");
            Button anterior = Campo<Button>("buttonPaginaAnterior");
            // First page: next visible, previous hidden, all eight previews filled.
            Assert.That(new[] { siguiente.Visible, anterior.Visible, Previa(8).Image != null }, Is.EqualTo(new[] { true, false, true }));
            // imagen0, gray 0, is shown first.
            Assert.That(GrisCentral(), Is.EqualTo(0));

            Pulsar("buttonPaginaSiguiente");
            // Page 2 holds only imagen8, in preview 1, and opening the page shows it.
            Assert.That(new[] { siguiente.Visible, anterior.Visible, Previa(1).Image != null, Previa(2).Image != null }, Is.EqualTo(new[] { false, true, true, false }));
            Assert.That(ElementoMostrado(), Is.EqualTo("imagen8.bmp"));
            // En la última página no hay más: la flecha abajo no cambia nada.
            Tecla(Keys.Down);
            Assert.That(ElementoMostrado(), Is.EqualTo("imagen8.bmp"));
            // Arriba desde la primera casilla vuelve a la página anterior, a su última casilla.
            Tecla(Keys.Up);
            // This lands on page 0 and imagen7, whose gray is 7 × 20 = 140.
            Assert.That(new object[] { Campo<int>("num_pagina"), ElementoMostrado() }, Is.EqualTo(new object[] { 0, "imagen7.bmp" }));
            Assert.That(GrisCentral(), Is.EqualTo(140));
            Tecla(Keys.Down);
            // Down from the last cell of page 0 moves to the first cell of page 1.
            Assert.That(new object[] { Campo<int>("num_pagina"), ElementoMostrado() }, Is.EqualTo(new object[] { 1, "imagen8.bmp" }));
        }

        [Test]
        public void ElElementoCambiaConVistaPreviaBotonesYArrastre()
        {
            LlenarCarpeta();
            AbrirVisor();
            ElegirModo("BMP");
            // Preview 3 holds imagen2.
            Evento(Previa(3), "OnClick", EventArgs.Empty);
            Assert.That(ElementoMostrado(), Is.EqualTo("imagen2.bmp"));
            Pulsar("buttonElementoSiguiente");
            Assert.That(ElementoMostrado(), Is.EqualTo("imagen3.bmp"));
            Pulsar("buttonElementoAnterior");
            Pulsar("buttonElementoAnterior");
            Assert.That(ElementoMostrado(), Is.EqualTo("imagen1.bmp"));
            // imagen1 is gray 20.
            Assert.That(GrisCentral(), Is.EqualTo(20));

            // Arrastrar hacia abajo todo el alto del panel avanza 25 imágenes, hasta la última.
            int alto = Campo<Panel>("panelPrincipal").Height;
            // The drag starts at the top of the panel.
            Raton("OnMouseDown", MouseButtons.Left, 10, 0);
            // (2 × alto + 24) / 25 rounds 2 × alto / 25 up, the drag for two steps: with alto =
            // 500 it is 40 px, and the shown image moves from imagen1 to imagen3.
            Raton("OnMouseMove", MouseButtons.Left, 10, (2 * alto + 24) / 25);
            Assert.That(ElementoMostrado(), Is.EqualTo("imagen3.bmp"));
            // A drag of the full height is 25 steps; it stops at imagen8, on page 1.
            Raton("OnMouseMove", MouseButtons.Left, 10, alto);
            Raton("OnMouseUp", MouseButtons.Left, 10, alto);
            Assert.That(new object[] { Campo<int>("num_pagina"), ElementoMostrado() }, Is.EqualTo(new object[] { 1, "imagen8.bmp" }));
        }

        [Test]
        public void ElZoomDeLaRuedaSeCentraYSeMueveConElBotonDerecho()
        {
            // Only this BMP is in the folder, so the viewer opens in BMP mode showing it.
            GuardarGris("gris.bmp", 90, ImageFormat.Bmp);
            AbrirVisor();
            Panel panel = Campo<Panel>("panelPrincipal");
            double zoom = Campo<double>("factor_zoom");
            int x0 = Campo<int>("pos_imagen_x0");

            // A wheel delta of 240 raises the zoom by 0.2.
            Raton("OnMouseWheel", MouseButtons.None, 0, 0, 0, 240);
            Assert.That(Campo<double>("factor_zoom"), Is.EqualTo(zoom + 0.2).Within(1e-9));
            // El centro del panel queda sobre el mismo punto de la imagen.
            double centro = panel.Width / 2;
            // The image coordinate under the panel center, (centro − x0) / zoom, must stay the
            // same within one pixel; centro comes from an int division before widening to double.
            Assert.That((centro - Campo<int>("pos_imagen_x0")) / Campo<double>("factor_zoom"), Is.EqualTo((centro - x0) / zoom).Within(1));
            Assert.That(GrisCentral(), Is.EqualTo(90));

            // Con zoom, el botón derecho arrastra la imagen; el botón del medio la vuelve a centrar.
            int x_zoom = Campo<int>("pos_imagen_x0");
            // Dragging 30 px right with the right button moves the image 30 px.
            Raton("OnMouseDown", MouseButtons.Right, 100, 100);
            Raton("OnMouseMove", MouseButtons.Right, 130, 100);
            Raton("OnMouseUp", MouseButtons.Right, 130, 100);
            Assert.That(Campo<int>("pos_imagen_x0"), Is.EqualTo(x_zoom + 30));
            // A middle click restores the starting zoom and left edge exactly.
            Raton("OnMouseClick", MouseButtons.Middle, 5, 5);
            Assert.That(new[] { Campo<double>("factor_zoom"), Campo<int>("pos_imagen_x0") }, Is.EqualTo(new double[] { zoom, x0 }));

            // El texto del overlay (claro; abajo a la izquierda, el frame y el zoom) se quita y se vuelve a poner.
            Pulsar("buttonInfoTexto");
            Assert.That(HayTextoAbajoALaIzquierda(), Is.False);
            // Each press of buttonInfoTexto toggles the overlay text, so a second press puts it
            // back.
            Pulsar("buttonInfoTexto");
            Assert.That(HayTextoAbajoALaIzquierda(), Is.True);
        }

        private bool HayTextoAbajoALaIzquierda()
        {
            using (Bitmap panel = LeerPanel())
            {
                // Scans a 150×60 block in the bottom-left corner, with i % 150 as the column and i
                // / 150 as rows up from the bottom; the image is gray 90, so a red value above 200
                // there can only come from text.
                return Enumerable.Range(0, 150 * 60).Any(i => panel.GetPixel(i % 150, panel.Height - 1 - i / 150).R > 200);
            }
        }

        [Test]
        public void ElVideoDicomSeReproduceDaLaVueltaYSeDetienePasoAPaso()
        {
            // A single multi-frame file opens the window in Videos DICOM mode.
            EscribirDicomEstudio("video.dcm", lado, lado, 4, Frames(lado, lado, 10, 60, 110, 160));
            AbrirVisor();
            Assert.That(Campo<ComboBox>("comboBoxModoTrabajo").Text, Is.EqualTo("Videos DICOM"));
            // La barra de velocidad queda sobre la del video, como en el diseñador: su cursor se ve.
            TrackBar velocidad = Campo<TrackBar>("trackBarVelocidad");
            using (Bitmap punto = new Bitmap(1, 1))
            {
                using (Graphics g = Graphics.FromImage(punto))
                {
                    // Samples one pixel in the middle of the speed bar, a quarter of its height
                    // down; black there fails the test.
                    g.CopyFromScreen(velocidad.PointToScreen(new Point(velocidad.Width / 2, velocidad.Height / 4)), Point.Empty, punto.Size);
                }
                Assert.That(punto.GetPixel(0, 0).ToArgb(), Is.Not.EqualTo(Color.Black.ToArgb()));
            }
            // Se reproduce solo, y después del último frame vuelve al primero.
            Assert.That(EsperarHasta(() => Campo<int>("num_frame_actual") == 3), Is.True);
            // Frames count from 0, so reaching 3 and then 0 shows the wrap after the last frame.
            Assert.That(EsperarHasta(() => Campo<int>("num_frame_actual") == 0), Is.True);
            Pulsar("buttonParar");
            // After stopping, the frame holds for 200 ms, and num_frame_stop equals it.
            int parado = Campo<int>("num_frame_actual");
            Esperar(200);
            Assert.That(Campo<int>("num_frame_actual"), Is.EqualTo(parado));
            Assert.That(Campo<int>("num_frame_stop"), Is.EqualTo(parado));

            // Paso a paso con las flechas: hacia atrás desde el primero va al último.
            Llamar("MostrarImagenConRelacionOriginal", false, 0);
            // Campo only reads, so the frame is set to 0 through reflection on the private field.
            ventana.GetType().GetField("num_frame_actual", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(ventana, 0);
            // Left from frame 0 wraps to frame 3 and moves both the current frame and the stop
            // frame.
            Tecla(Keys.Left);
            Assert.That(EsperarHasta(() => Campo<int>("num_frame_actual") == 3 && Campo<int>("num_frame_stop") == 3), Is.True);
            Esperar(100);
            // The overlay counts from 1 and the track bar from 0: frame 3 shows Im: 0004/0004,
            // track bar value 3, gray 160.
            Assert.That(TextoFrameOverlay(), Is.EqualTo("Im: 0004/0004"));
            Assert.That(Campo<TrackBar>("trackBarVideo").Value, Is.EqualTo(3));
            Assert.That(GrisCentral(), Is.EqualTo(160));
            Tecla(Keys.Right);
            // Right from the last frame wraps to frame 0, gray 10.
            Assert.That(EsperarHasta(() => Campo<int>("num_frame_actual") == 0), Is.True);
            Esperar(100);
            Assert.That(GrisCentral(), Is.EqualTo(10));

            // Hacia atrás continuo, y doble clic para reproducir desde donde se paró.
            Pulsar("buttonRetroceso");
            // Going backwards from 0 passes 3 and reaches 2.
            Assert.That(EsperarHasta(() => Campo<int>("num_frame_actual") == 2), Is.True);
            // A left click in the panel; the frame read right after it is the one double-click
            // playback starts from.
            Raton("OnMouseClick", MouseButtons.Left, 5, 5);
            int detenido = Campo<int>("num_frame_actual");
            Raton("OnMouseDoubleClick", MouseButtons.Left, 5, 5);
            // Playback runs forward from that frame, so the next frame is (detenido + 1) % 4.
            Assert.That(EsperarHasta(() => Campo<int>("num_frame_actual") == (detenido + 1) % 4), Is.True);
        }

        [Test]
        public void ElAviSeReproduceYLaBarraEligeElFrame()
        {
            // Only an AVI is in the folder, so the window opens in AVI mode and plays it.
            EscribirAvi(Path.Combine(carpeta, "pelicula.avi"), 4, 4, 24, 0, new byte[0],
                Frames(4 * 3, 4, 30), Frames(4 * 3, 4, 90), Frames(4 * 3, 4, 150));
            AbrirVisor();
            Assert.That(Campo<ComboBox>("comboBoxModoTrabajo").Text, Is.EqualTo("AVI"));
            // Frame 2 is the last of three.
            Assert.That(EsperarHasta(() => Campo<int>("num_frame_actual") == 2), Is.True);

            // Mientras se presiona la barra el video se detiene y muestra el frame de la barra.
            TrackBar barra = Campo<TrackBar>("trackBarVideo");
            // Press, set the value to 1, move and release, then wait so the shown frame can
            // settle.
            Evento(barra, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            barra.Value = 1;
            Evento(barra, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 0, 0, 0));
            Evento(barra, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Esperar(200);
            // Both the current and the stop frame are 1: gray 90, shown as Im: 0002/0003.
            Assert.That(new[] { Campo<int>("num_frame_actual"), Campo<int>("num_frame_stop") }, Is.EqualTo(new[] { 1, 1 }));
            Assert.That(GrisCentral(), Is.EqualTo(90));
            Assert.That(TextoFrameOverlay(), Is.EqualTo("Im: 0002/0003"));
        }

        // Como en Windows, las extensiones valen en mayúsculas y los archivos se listan por nombre,
        // también los sin extensión de una carpeta con DICOMDIR.
        [Test]
        public void LosNombresEnMayusculasSeListanPorNombre()
        {
            // The files are written out of order, so the check below shows the listing sorts them.
            foreach (string nombre in new[] { "IM0003", "b.dcm", "IM0001", "A.DCM", "IM0002" })
            {
                EscribirDicomEstudio(nombre, lado, lado, 1, Frames(lado, lado, 100));
            }
            File.WriteAllText(Path.Combine(carpeta, "DICOMDIR"), "indice");
            GuardarGris("F.BMP", 50, ImageFormat.Bmp);
            GuardarGris("FOTO.JPG", 128, ImageFormat.Jpeg);
            File.WriteAllBytes(Path.Combine(carpeta, "PLACA.RAW"), new byte[640 * 574]);
            EscribirAvi(Path.Combine(carpeta, "CLIP.AVI"), 4, 4, 24, 0, new byte[0], Frames(4 * 3, 4, 30));
            AbrirVisor();

            // Every DICOM file here has one frame, so there is no video mode; the upper-case
            // extensions still count.
            Assert.That(Campo<ComboBox>("comboBoxModoTrabajo").Items.Cast<string>(), Is.EqualTo(new[] { "Imágenes DICOM", "BMP", "JPEG", "RAW-PF05", "AVI" }));
            // Exact order: b.dcm falls between A.DCM and IM0001, so case is ignored; in ordinal
            // order a lower-case b would come after I.
            Assert.That(Campo<string[]>("dir_imagen_dcm").Select(Path.GetFileName), Is.EqualTo(new[] { "A.DCM", "b.dcm", "IM0001", "IM0002", "IM0003" }));
        }

        // Un AVI que no se puede leer no tiene frames y no se reproduce; el siguiente sí.
        [Test]
        public void DespuesDeUnAviIlegibleElSiguienteSeReproduce()
        {
            byte[] grises = { 30, 90, 150 };
            // Its name sorts first, so it is the element shown at start, with a track bar maximum
            // of 0.
            File.WriteAllText(Path.Combine(carpeta, "a_malo.avi"), "RIFF esto no es un video");
            EscribirAvi(Path.Combine(carpeta, "b_bueno.avi"), 4, 4, 24, 0, new byte[0], grises.Select(g => Frames(4 * 3, 4, g)).ToArray());
            AbrirVisor();
            Assert.That(new object[] { ElementoMostrado(), Campo<TrackBar>("trackBarVideo").Maximum }, Is.EqualTo(new object[] { "a_malo.avi", 0 }));

            // Down moves to the readable AVI, which plays up to its last frame, 2.
            Tecla(Keys.Down);
            Assert.That(ElementoMostrado(), Is.EqualTo("b_bueno.avi"));
            Assert.That(EsperarHasta(() => Campo<int>("num_frame_actual") == 2), Is.True);
            Pulsar("buttonParar");
            Esperar(100);
            // After stopping, the center gray matches the frame the window reports.
            Assert.That(GrisCentral(), Is.EqualTo(grises[Campo<int>("num_frame_actual")]));
        }

        [Test]
        public void OtraCarpetaReemplazaLaListaYAlCerrarTerminaLaReproduccion()
        {
            LlenarCarpeta();
            AbrirVisor();
            string otra = Path.Combine(carpeta, "otra");
            Directory.CreateDirectory(otra);
            // A subfolder holding one JPEG only.
            File.Copy(Path.Combine(carpeta, "foto.jpg"), Path.Combine(otra, "unica.jpg"));

            // Loading it replaces the mode list, the shown element and the previews.
            Llamar("CargarDirectorio", otra);
            Assert.That(Campo<ComboBox>("comboBoxModoTrabajo").Items.Cast<string>(), Is.EqualTo(new[] { "JPEG" }));
            Assert.That(ElementoMostrado(), Is.EqualTo("unica.jpg"));
            Assert.That(Previa(2).Image, Is.Null);

            // The playback thread flag is set while the window is open and cleared by buttonSalir.
            Assert.That(Campo<bool>("flag_thread_reproduccion_abierto"), Is.True);
            Pulsar("buttonSalir");
            Assert.That(Campo<bool>("flag_thread_reproduccion_abierto"), Is.False);
        }
    }
}
