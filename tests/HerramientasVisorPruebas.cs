/*
 * Drives the viewer's main window through its own event handlers and private fields, then checks
 * what it draws. Each test writes files into the test folder and opens the window. It raises the
 * protected On* handlers by reflection, as a click, drag or check would, and reads pixels back
 * from a capture of the image panel. A modal dialog blocks the call that opens it, so a handler
 * that fills and closes each expected dialog is registered with Responder before the button is
 * pressed. Image coordinates become screen points through the window's zoom factor and image
 * origin.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DicomObjects;
using NUnit.Framework;

namespace DicView.Pruebas
{
    /// <summary>
    /// Las herramientas de la ventana principal usadas como un usuario: realce de contraste,
    /// filtro y restaurar, sustracción, mediciones, información DICOM, guardar, imprimir y Acerca
    /// de. Los diálogos modales los contesta la prueba; lo que se comprueba es lo que se ve: el
    /// panel leído de la pantalla, los textos del overlay, los diálogos y los archivos guardados.
    /// </summary>
    [TestFixture]
    public class HerramientasVisorPruebas : VisorDePrueba
    {
        /// <summary>
        /// Reflection flags for private instance fields and methods of the window, the dialogs and
        /// the Mono form classes.
        /// </summary>
        private const BindingFlags privado = BindingFlags.Instance | BindingFlags.NonPublic;

        [Test]
        public void ElRealceDeContrasteSigueAlArrastreYCambiaDeModo()
        {
            EscribirDicomEstudio("imagen.dcm", 100, 100, 1, Mitades(100, 100, 60, 100));
            AbrirVisor();
            Marcar("checkBoxRealceContraste");
            Gamma gamma = Campo<Gamma>("ventana_gamma");
            Bitmap histograma = (Bitmap)Privado<PictureBox>(gamma, "pictureBoxHistograma").Image;
            // The histogram's bottom row shows a bar at each grey level present in the image, 60
            // and 100, and nothing at 30.
            int base_histograma = histograma.Height - 1;
            Assert.That(gamma.Visible, Is.True);
            Assert.That(new[] { histograma.GetPixel(60, base_histograma), histograma.GetPixel(100, base_histograma), histograma.GetPixel(30, base_histograma) },
                Is.EqualTo(new[] { Color.FromArgb(128, 128, 128), Color.FromArgb(128, 128, 128), Color.FromArgb(0, 0, 0) }));

            // 10 píxeles hacia arriba sobre 100 de alto suben la pendiente de 1 a 2: L = 127 / 2, W = 256 / 2.
            Point centro = EnPanel(50, 50);
            Arrastrar(centro, -10);
            // Slope 2 maps 60 to 120 and 100 to 200.
            Assert.That(new[] { Gris(25, 50), Gris(75, 50) }, Is.EqualTo(new[] { 120, 200 }));
            Assert.That(Overlay("dato_l") + " " + Overlay("dato_w"), Is.EqualTo("L: 63 W: 128"));

            // Un doble clic durante el arrastre pasa a sigma con la recta inicial, y otro vuelve a lineal.
            DobleClicArrastrando(centro);
            // The double-click comes between press and release, as it would in the middle of a
            // drag. The sigma curve with slope 1 maps 60 to 28 and 100 to 76.
            Assert.That(new[] { Gris(25, 50), Gris(75, 50) }, Is.EqualTo(new[] { 28, 76 }));
            Assert.That(Overlay("dato_l") + " " + Overlay("dato_w"), Is.EqualTo("L: 127 W: 256"));
            DobleClicArrastrando(centro);
            // Back on the straight line with slope 1, the value 100 is shown unchanged.
            Assert.That(Gris(75, 50), Is.EqualTo(100));

            // El clic derecho vuelve a la recta inicial, en la imagen y en el overlay.
            Arrastrar(centro, -10);
            Clic(MouseButtons.Right, centro);
            Assert.That(new[] { Gris(25, 50), Gris(75, 50) }, Is.EqualTo(new[] { 60, 100 }));
            Assert.That(Overlay("dato_l") + " " + Overlay("dato_w"), Is.EqualTo("L: 127 W: 256"));

            Marcar("checkBoxRealceContraste");
            Assert.That(gamma.Visible, Is.False);
        }

        [Test]
        public void ElFiltroVaDe0A9YRestaurarDevuelveLaImagen()
        {
            EscribirDicomEstudio("imagen.dcm", 100, 100, 1, Mitades(100, 100, 60, 100));
            AbrirVisor();
            Point centro = EnPanel(50, 50);
            Marcar("checkBoxRealceContraste");
            Arrastrar(centro, -10);
            // Closing the contrast dialog keeps its slope-2 result, 120 and 200, and the filter
            // then works on that result.
            Marcar("checkBoxRealceContraste");

            // 60 píxeles hacia arriba sobre 100 de alto darían 12: queda en 9, que realza el borde
            // 120 | 200 con p + (4p − vecinos) / 2.
            Marcar("checkBoxFiltro");
            // The filter level rises by one for every 5 pixels dragged up over this 100-pixel-high
            // image: 60 pixels would give 12, and 15 pixels give 3.
            Arrastrar(centro, -60);
            Assert.That(Overlay("dato_filtro"), Is.EqualTo("F: 9"));
            // Worked through the formula: at column 49, a value of 120 with neighbours 120, 120,
            // 120 and 200 gives 120 + (480 − 560) / 2 = 80. At column 50, a value of 200 with one
            // neighbour of 120 gives 200 + (800 − 720) / 2 = 240. Column 25 has equal neighbours
            // and stays 120.
            Assert.That(new[] { Gris(25, 50), Gris(49, 50), Gris(50, 50) }, Is.EqualTo(new[] { 120, 80, 240 }));
            // A right click sets the filter back to 0 but keeps the contrast, so the edge shows
            // 120 and 200 again.
            Clic(MouseButtons.Right, centro);
            Assert.That(Overlay("dato_filtro"), Is.EqualTo("F: 0"));
            Assert.That(new[] { Gris(49, 50), Gris(50, 50) }, Is.EqualTo(new[] { 120, 200 }));

            Marcar("checkBoxFiltro");
            Arrastrar(centro, -15);
            Assert.That(Overlay("dato_filtro"), Is.EqualTo("F: 3"));
            // Restaurar clears both the contrast and the filter and shows the grey levels stored
            // in the file.
            Pulsar("buttonRestaurar");
            Assert.That(Overlay("dato_l") + " " + Overlay("dato_w") + " " + Overlay("dato_filtro"), Is.EqualTo("L: 127 W: 256 F: 0"));
            Assert.That(new[] { Gris(49, 50), Gris(50, 50) }, Is.EqualTo(new[] { 60, 100 }));
        }

        [Test]
        public void LaSustraccionRestaLaMascaraEnVideoDicomYAviYNoHaceNadaEnUnaImagen()
        {
            // These are the frame values of the four-frame video and of the AVI frames, where each
            // AVI frame holds the same grey in every byte of its 8 × 8 × 3 pixel data.
            byte[] grises = { 200, 160, 120, 80 };
            EscribirDicomEstudio("imagen.dcm", 8, 8, 1, Frames(8, 8, 90));
            EscribirDicomEstudio("video.dcm", 8, 8, 4, Frames(8, 8, grises));
            EscribirAvi(Path.Combine(carpeta, "video.avi"), 8, 8, 24, 0, new byte[0], grises.Select(g => Enumerable.Repeat(g, 8 * 8 * 3).ToArray()).ToArray());
            // A file that starts with RIFF but holds no video, used below to reach the case with
            // no frames.
            File.WriteAllText(Path.Combine(carpeta, "zz_ilegible.avi"), "RIFF esto no es un video");
            AbrirVisor();
            // On the single-frame image the mask button and the subtraction box do nothing: the
            // box ends up unchecked and the pixel keeps its value of 90.
            Pulsar("buttonMascara");
            Marcar("checkBoxSUB");
            Assert.That(Campo<CheckBox>("checkBoxSUB").Checked, Is.False);
            Assert.That(Gris(4, 4), Is.EqualTo(90));

            foreach (string modo in new[] { "Videos DICOM", "AVI" })
            {
                ElegirModo(modo);
                // Máscara: el frame 0 (200); en el frame 2 (120) se ve (200 − 120) · 1.8.
                IrAlFrame(0);
                // The mask button takes the current frame as the mask and turns subtraction on, as
                // the first check below shows.
                Pulsar("buttonMascara");
                IrAlFrame(2);
                Assert.That(Gris(4, 4), Is.EqualTo(144), modo);
                // Each click on the box toggles subtraction, and IrAlFrame then steps to the frame
                // again so the change is redrawn.
                Marcar("checkBoxSUB");
                IrAlFrame(2);
                Assert.That(Gris(4, 4), Is.EqualTo(120), modo);
                Marcar("checkBoxSUB");
                IrAlFrame(2);
                Assert.That(Gris(4, 4), Is.EqualTo(144), modo);
            }

            // Sin frames no hay máscara: avisa y la sustracción queda apagada.
            Elegir("zz_ilegible.avi");
            string aviso = null;
            ResponderAviso("sustracción", "OK", t => aviso = t);
            Pulsar("buttonMascara");
            Assert.That(aviso, Is.EqualTo("Error al implementar la sustracción."));
            Assert.That(Campo<CheckBox>("checkBoxSUB").Checked, Is.False);
        }

        // Una imagen RGB pasa por el realce de contraste, que arma su histograma, y se guarda en BMP
        // con los colores del archivo.
        [Test]
        public void UnaImagenRgbPasaAlContrasteYSeGuardaConSusColores()
        {
            Color[] colores = { Color.FromArgb(200, 100, 50), Color.FromArgb(20, 180, 240) };
            // Setting (0028,0006) to 0 declares the samples interleaved as R, G, B per pixel,
            // which is how MitadesRgb lays them out.
            EscribirImagen("color.dcm", 8, 8, 3, 8, "RGB", MitadesRgb(8, 8, colores[0], colores[1]), US(0x0028, 0x0006, 0));
            AbrirVisor();
            // Opening and closing the contrast dialog on a colour image builds its histogram
            // without changing the colours.
            Marcar("checkBoxRealceContraste");
            Marcar("checkBoxRealceContraste");
            Assert.That(new[] { ColorEn(4, 1), ColorEn(4, 6) }, Is.EqualTo(colores));
            // Type 2 saves as BMP; no notice is expected, so null is passed.
            Guardar("color.bmp", 2, null);
            using (Bitmap guardada = new Bitmap(Path.Combine(carpeta, "color.bmp")))
            {
                Assert.That(new[] { guardada.GetPixel(4, 1), guardada.GetPixel(4, 6) }, Is.EqualTo(colores));
            }
        }

        // Un video RGB abierto al iniciar muestra cada frame en color, y la sustracción resta canal a
        // canal: (200, 100, 50) − (120, 100, 10) da (80, 0, 40) · 1.8.
        [Test]
        public void UnVideoRgbMuestraSusFramesYRestaLaMascaraPorCanal()
        {
            Color[] colores = { Color.FromArgb(200, 100, 50), Color.FromArgb(0, 0, 0), Color.FromArgb(120, 100, 10) };
            // Each colour fills a whole 8 × 8 frame, and the padded IS value "3 " gives a video of
            // three frames.
            EscribirImagen("video.dcm", 8, 8, 3, 8, "RGB", colores.SelectMany(c => MitadesRgb(8, 8, c, c)).ToArray(),
                US(0x0028, 0x0006, 0), Texto(0x0018, 0x1063, "DS", "40"), Texto(0x0028, 0x0008, "IS", "3 "));
            AbrirVisor();
            // IrAlFrame stops playback before stepping, so the frame on screen is the one being
            // checked.
            IrAlFrame(2);
            Assert.That(ColorEn(4, 4), Is.EqualTo(colores[2]));
            IrAlFrame(0);
            Pulsar("buttonMascara");
            IrAlFrame(2);
            Assert.That(ColorEn(4, 4), Is.EqualTo(Color.FromArgb(144, 0, 72)));
        }

        [Test]
        public void LasMedicionesCalibranMidenEnMmYSeDeshacen()
        {
            EscribirDicomEstudio("imagen.dcm", 200, 200, 1, Frames(200, 200, 90));
            AbrirVisor();
            bool medir_sin_calibrar = true;
            string distancia = null;
            // This handler records that Medir is disabled before calibration and opens Calibrar.
            // The Calibracion dialog opens only after the second panel click below, which is why
            // its handler is registered here in advance.
            Responder<Mediciones>(m => { medir_sin_calibrar = Boton(m, "buttonMedir").Enabled; Boton(m, "buttonCalibrar").PerformClick(); });
            Responder<Calibracion>(c => { distancia = Privado<Label>(c, "labelDistancia").Text; Privado<TextBox>(c, "textBoxMilimetros").Text = "5"; Boton(c, "buttonAceptar").PerformClick(); });
            Pulsar("buttonMediciones");
            // 100 píxeles de pantalla son 5 mm, así 80 son 4 mm con cualquier zoom.
            Point a = EnPanel(40.5, 100.5);
            // The two clicks, 100 screen pixels apart, draw the calibration line.
            Clic(MouseButtons.Left, a);
            Clic(MouseButtons.Left, new Point(a.X + 100, a.Y));
            Assert.That(medir_sin_calibrar, Is.False, "medir");
            // The label gives the click distance in image pixels, 100 divided by the zoom, with
            // two decimals.
            Assert.That(distancia, Is.EqualTo((100 / Campo<double>("factor_zoom")).ToString("0.00") + " píxeles"));

            bool deshacer_sin_medir = true;
            Responder<Mediciones>(m => { deshacer_sin_medir = Boton(m, "buttonDeshacer").Enabled; Boton(m, "buttonMedir").PerformClick(); });
            Pulsar("buttonMediciones");
            // A second line of 80 screen pixels on row 60 measures 80 / 100 · 5 = 4 mm.
            Point b = EnPanel(40.5, 60.5);
            Clic(MouseButtons.Left, b);
            Clic(MouseButtons.Left, new Point(b.X + 80, b.Y));
            Assert.That(deshacer_sin_medir, Is.False, "deshacer");
            // The measurement overlay draws the start point in blue and the line in red over the
            // grey image.
            Assert.That(new[] { ColorEn(40, 60), ColorEn(45, 60) }, Is.EqualTo(new[] { Color.FromArgb(0, 0, 255), Color.FromArgb(255, 0, 0) }));
            // The label is compared by the shape of its text pixels relative to their own corner,
            // so the drawn text must match but its position need not.
            Assert.That(TextoDelRotulo(Campo<byte[]>("BufferOverlayMediciones"), 200), Is.EqualTo(Rotulo("4.00 mm")));

            // Deshacer removes the measurement, and the pixel shows the image's value of 90 again.
            Responder<Mediciones>(m => Boton(m, "buttonDeshacer").PerformClick());
            Pulsar("buttonMediciones");
            Assert.That(ColorEn(45, 60), Is.EqualTo(Color.FromArgb(90, 90, 90)));
        }

        [Test]
        public void LaInformacionDicomMuestraNDYElListadoCompletoOAvisaSiFaltaUnDato()
        {
            // An accession number that is present but empty is shown as N/D, while the file
            // without that element makes the dialog fail with a notice.
            EscribirDicomEstudio("completo.dcm", 8, 8, 1, Frames(8, 8, 90), Texto(0x0008, 0x0050, "SH", ""),
                Elemento(0x0008, 0x1140, "SQ", Item(Texto(0x0008, 0x1150, "UI", "1.2.840.10008.5.1.4.1.1.7"), Texto(0x0008, 0x1155, "UI", "1.2.3.4"))));
            // Sin número de acceso (0008,0050)
            EscribirDicomEstudio("incompleto.dcm", 8, 8, 1, Frames(8, 8, 90));
            AbrirVisor();
            Elegir("completo.dcm");
            string[] basica = null;
            string completa = null;
            // One press opens both dialogs, and each is answered by its own handler.
            Responder<InformacionBasicaDicom>(d =>
            {
                basica = new[] { "textBoxNombrePaciente", "textBoxNumeroEstudio", "textBoxNombreDelInstituto", "textBoxFechaNacimiento" }.Select(t => Privado<TextBox>(d, t).Text).ToArray();
                Boton(d, "buttonCancelar").PerformClick();
            });
            Responder<InformacionCompletaDicom>(d => { completa = Privado<TextBox>(d, "textBoxInformacion").Text; Boton(d, "buttonAceptar").PerformClick(); });
            Pulsar("buttonInfoDicom");
            Assert.That(basica, Is.EqualTo(new[] { "PEREZ^JUAN", "N/D", "Hospital Central", new DateTime(1980, 1, 1).ToShortDateString() }));
            StringAssert.Contains("(0010,0010) : Patient's Name", completa);
            StringAssert.Contains("Sequence of 1 items:", completa);
            // Items of a sequence are listed with a > before their tags.
            StringAssert.Contains(">(0008,1155) : Referenced SOP Instance UID   : 1.2.3.4", completa);

            Elegir("incompleto.dcm");
            string aviso = null;
            ResponderAviso("", "OK", t => aviso = t);
            Pulsar("buttonInfoDicom");
            Assert.That(aviso, Is.EqualTo("Error al obtener la información dicom."));
        }

        [Test]
        public void GuardarComoDcmConDatosEscribeElEstudioYSeReabre()
        {
            EscribirDicomEstudio("original.dcm", 64, 64, 1, Degradado(64, 64));
            AbrirVisor();
            // The row is read before saving so the reopened file can be compared with it pixel by
            // pixel.
            int[] fila = FilaDelPanel(32, 64);
            // Answering Yes to the question about adding data opens AgregarDatosDicoms, which is
            // filled in below field by field.
            ResponderAviso("¿Desea agregar", "Yes");
            Responder<AgregarDatosDicoms>(d =>
            {
                string[] textos = { "textBoxNombrePaciente", "GOMEZ^ANA", "textBoxIDPaciente", "ID999", "textBoxNombreDelInstituto", "Clinica Norte",
                    "textBoxNombreDelDoctor", "DR^RUIZ", "textBoxDescripcionEstudio", "Control", "textBoxNumeroAcceso", "77" };
                // textos holds pairs of field name and value.
                for (int i = 0; i < textos.Length; i += 2)
                {
                    Privado<TextBox>(d, textos[i]).Text = textos[i + 1];
                }
                Privado<ComboBox>(d, "comboBoxSexo").SelectedItem = "F";
                Privado<ComboBox>(d, "comboBoxModalidad").SelectedItem = "XA";
                Privado<DateTimePicker>(d, "dateTimePickerFechaNacimiento").Value = new DateTime(1975, 6, 30);
                Privado<DateTimePicker>(d, "dateTimePickerFechaEstudio").Value = new DateTime(2024, 3, 15);
                Boton(d, "buttonAceptar").PerformClick();
            });
            string guardado = Guardar("con_datos.dcm", 1, "se guardó con éxito");

            DicomImages leidas = new DicomImages();
            leidas.ReadFile(Path.Combine(carpeta, "con_datos.dcm"));
            DicomAttributes atributos = leidas[0].Attributes;
            Func<int, int, object> valor = (g, e) => atributos[g, e].Value;
            // The accession number 77 is expected both in (0008,0050) and in (0020,0011).
            Assert.That(new[] { valor(0x0010, 0x0010), valor(0x0010, 0x0020), valor(0x0010, 0x0030), valor(0x0010, 0x0040), valor(0x0008, 0x0080), valor(0x0008, 0x0090),
                valor(0x0008, 0x1030), valor(0x0008, 0x0050), valor(0x0020, 0x0011), valor(0x0008, 0x0060), valor(0x0008, 0x0020), valor(0x0008, 0x1090) },
                Is.EqualTo(new object[] { "GOMEZ^ANA", "ID999", new DateTime(1975, 6, 30), "F", "Clinica Norte", "DR^RUIZ", "Control", "77", "77", "XA", new DateTime(2024, 3, 15), "DicView 10.0" }));
            // The SOP class UID in the meta header and the one in the dataset must agree.
            Assert.That(new[] { valor(0x0002, 0x0002), valor(0x0008, 0x0016) }, Is.All.EqualTo("1.2.840.10008.5.1.4.1.1.12.1"));
            // The instance UID must equal the one in the meta header and carry today's date.
            Assert.That(valor(0x0008, 0x0018), Is.EqualTo(valor(0x0002, 0x0003)).And.StartsWith("1.2.826.0.1.3680043.2.1418.11." + DateTime.Now.ToString("yyyyMMdd") + "."));
            Assert.That(new[] { leidas[0].SizeX, leidas[0].SizeY, leidas[0].FrameCount }, Is.EqualTo(new[] { 64, 64, 1 }));
            Assert.That(guardado, Is.Not.Null);
            Assert.That(ventana.Enabled, Is.True);
            // The intermediate BMP must not be left behind in the temp folder.
            Assert.That(File.Exists(Path.Combine(Path.GetTempPath(), "IMG_A_DCM.bmp")), Is.False);

            Reabrir();
            Assert.That(ElementoMostrado(), Is.EqualTo("con_datos.dcm"));
            Assert.That(FilaDelPanel(32, 64), Is.EqualTo(fila));
        }

        [Test]
        public void GuardarComoDcmSinDatosBmpYJpegSeReabreEnElVisor()
        {
            EscribirDicomEstudio("original.dcm", 64, 64, 1, Degradado(64, 64));
            AbrirVisor();
            int[] fila = FilaDelPanel(32, 64);
            // Cancelar la pregunta de los datos no escribe nada ni avisa un guardado.
            ResponderAviso("¿Desea agregar", "Cancel");
            // Cancel aborts the save, so Guardar gets no notice and finds no file.
            Assert.That(Guardar("cancelado.dcm", 1, "imagen", false), Is.Null);
            // La carpeta de trabajo ya no existe: el BMP intermedio va a la carpeta temporal.
            string borrada = Directory.CreateDirectory(Path.Combine(carpeta, "borrada")).FullName;
            // Making the folder current and then deleting it leaves the process in a working
            // directory that no longer exists.
            Directory.SetCurrentDirectory(borrada);
            Directory.Delete(borrada);
            ResponderAviso("¿Desea agregar", "No");
            // Answering No saves without patient data, and the file still gets the fields checked
            // below.
            Assert.That(Guardar("sin_datos.dcm", 1, "imagen"), Is.EqualTo("La imagen se guardó con éxito."));
            Guardar("imagen.bmp", 2, null);
            Guardar("imagen.jpg", 3, null);

            DicomImages leidas = new DicomImages();
            leidas.ReadFile(Path.Combine(carpeta, "sin_datos.dcm"));
            DicomAttributes atributos = leidas[0].Attributes;
            Assert.That(new[] { atributos[0x0020, 0x0010].Value, atributos[0x0008, 0x0070].Value, atributos[0x0008, 0x1090].Value },
                Is.EqualTo(new[] { "001", "Lansalin Electronica S.R.L.", "DicView 10.0" }));
            Assert.That(atributos[0x0010, 0x0010], Is.Null);

            Reabrir();
            Assert.That(ElementoMostrado(), Is.EqualTo("sin_datos.dcm"));
            Assert.That(FilaDelPanel(32, 64), Is.EqualTo(fila));
            ElegirModo("BMP");
            Assert.That(ElementoMostrado(), Is.EqualTo("imagen.bmp"));
            Assert.That(FilaDelPanel(32, 64), Is.EqualTo(fila));
            ElegirModo("JPEG");
            Assert.That(ElementoMostrado(), Is.EqualTo("imagen.jpg"));
            // JPEG is lossy, so each grey may differ by up to 8.
            Assert.That(FilaDelPanel(32, 64), Is.EqualTo(fila).Within(8));
        }

        /// <summary>
        /// Corre donde hay impresora: CUPS con la impresora PDF de cups-pdf por omisión, que deja
        /// los PDF en ~/PDF, y pdftotext (poppler-utils) para leerlos.
        /// </summary>
        [Test]
        public void LaVistaPreviaMuestraLaImagenConSusDatosEImprimeEnPdf()
        {
            // Assume makes the test inconclusive, rather than failed, where no printer is
            // installed.
            Assume.That(PrinterSettings.InstalledPrinters.Count, Is.GreaterThan(0), "No hay impresora instalada.");
            string carpeta_pdf = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
            // Files already in the PDF folder are recorded so the new one can be told apart.
            string[] anteriores = Directory.Exists(carpeta_pdf) ? Directory.GetFiles(carpeta_pdf) : new string[0];
            EscribirDicomEstudio("imagen.dcm", 64, 64, 1, Degradado(64, 64));
            AbrirVisor();
            Bitmap pagina = null;
            Responder<PrintPreviewDialog>(p =>
            {
                // The preview renders its pages after opening and Paginas returns null until then,
                // hence the null-conditional.
                EsperarHasta(() => Paginas(p)?.Length > 0);
                // A copy keeps the page image usable after the preview is closed.
                pagina = new Bitmap(Paginas(p)[0].Image);
                ToolBar barra = p.Controls.OfType<ToolBar>().Single();
                // Raises the protected click handler of the preview's toolbar for its first
                // button; the PDF waited for below comes from this print.
                barra.GetType().GetMethod("OnButtonClick", privado).Invoke(barra, new object[] { new ToolBarButtonClickEventArgs(barra.Buttons[0]) });
                p.Close();
            });
            // The Mono print dialog, a Form titled Print, is confirmed with OK.
            Responder<Form>(d => Boton(d, "OK").PerformClick(), d => d.Text == "Print");
            Pulsar("buttonImprimir");

            // La imagen, negra en su borde izquierdo y clara a la derecha, y texto debajo de ella.
            int y = pagina.Height / 4;
            // At a quarter of the page height, the first dark pixel from the left is the image's
            // black left edge. Scanning down column izquierda + 1 then gives the image's top and
            // bottom.
            int izquierda = Enumerable.Range(0, pagina.Width).First(x => pagina.GetPixel(x, y).R < 100);
            int arriba = Enumerable.Range(0, y).First(f => pagina.GetPixel(izquierda + 1, f).R < 100);
            int abajo = Enumerable.Range(y, pagina.Height - y).First(f => pagina.GetPixel(izquierda + 1, f).R >= 100);
            // The 64 × 64 image is taken as square, so abajo − arriba is also its width, and three
            // quarters across the column × 4 gradient is bright.
            Assert.That(pagina.GetPixel(izquierda + (abajo - arriba) * 3 / 4, y).R, Is.GreaterThan(150));
            // Somewhere in a band a quarter of the image height below it, within the image's
            // width, there must be a dark text pixel.
            Assert.That(Enumerable.Range(abajo, (abajo - arriba) / 4).Any(f => Enumerable.Range(izquierda, abajo - arriba).Any(x => pagina.GetPixel(x, f).R < 100)), Is.True);

            string pdf = null;
            // Waits up to 30000 ms for a file that was not in the earlier list.
            Assert.That(EsperarHasta(() => (pdf = Directory.GetFiles(carpeta_pdf).Except(anteriores).FirstOrDefault()) != null, 30000), Is.True);
            // An extra second lets the printer finish writing the file before it is read.
            Esperar(1000);
            // The path is quoted in case it contains spaces, and the - argument makes pdftotext
            // write the text to standard output.
            Process lector = Process.Start(new ProcessStartInfo("pdftotext", "\"" + pdf + "\" -") { UseShellExecute = false, RedirectStandardOutput = true, StandardOutputEncoding = Encoding.UTF8 });
            string texto = lector.StandardOutput.ReadToEnd();
            lector.WaitForExit();
            File.Delete(pdf);
            StringAssert.Contains("Paciente: PEREZ^JUAN\nMédico: DR^LOPEZ\nDescripción del estudio: Estudio de prueba\nFecha del estudio: " + new DateTime(2024, 3, 15).ToShortDateString(), texto);
        }

        [Test]
        public void AcercaDeMuestraElNombreYLaVersion()
        {
            EscribirDicomEstudio("imagen.dcm", 8, 8, 1, Frames(8, 8, 90));
            AbrirVisor();
            string texto = null;
            Responder<AcercaDe>(d => { texto = Privado<Label>(d, "labelNombre").Text + " " + Privado<Label>(d, "labelVersion").Text; Boton(d, "buttonAceptar").PerformClick(); });
            Pulsar("buttonAcercaDe");
            Assert.That(texto, Is.EqualTo("DicView Versión 10.51"));
            Assert.That(ventana.Enabled, Is.True);
        }

        private static T Privado<T>(object objeto, string nombre)
        {
            // A wrong name makes GetField return null, and the call then fails.
            return (T)objeto.GetType().GetField(nombre, privado).GetValue(objeto);
        }

        private static Button Boton(Form dialogo, string nombre_o_texto)
        {
            // A private field with that name takes precedence. Otherwise the button is looked up
            // by its text among the form's direct controls, as Mono's message and file dialogs
            // need, and Single fails unless exactly one button matches.
            FieldInfo campo = dialogo.GetType().GetField(nombre_o_texto, privado);
            return campo != null ? (Button)campo.GetValue(dialogo) : dialogo.Controls.OfType<Button>().Single(b => b.Text == nombre_o_texto);
        }

        // Los textos del overlay ("L: 127", "F: 0") que tiene ProcesarImagenes.
        private string Overlay(string dato)
        {
            // procesar_imagen_cpp is read as object and its string field by name, so the test
            // needs no reference to its type.
            return Privado<string>(Campo<object>("procesar_imagen_cpp"), dato);
        }

        // La pantalla donde cae el punto (x, y) de la imagen.
        private Point EnPanel(double x, double y)
        {
            double zoom = Campo<double>("factor_zoom");
            // Screen point = image origin + image coordinate × zoom, truncated; with zoom 2 and
            // origin 10, pixel centre 25.5 maps to 61. Callers add 0.5 so truncation lands inside
            // the intended pixel.
            return new Point((int)(Campo<int>("pos_imagen_x0") + x * zoom), (int)(Campo<int>("pos_imagen_y0") + y * zoom));
        }

        // El color que muestra el panel en el centro del píxel (x, y) de la imagen.
        private Color ColorEn(int x, int y)
        {
            Point punto = EnPanel(x + 0.5, y + 0.5);
            // Each call takes a new capture of the panel, so it always sees the current drawing.
            using (Bitmap captura = LeerPanel())
            {
                return captura.GetPixel(punto.X, punto.Y);
            }
        }

        private int Gris(int x, int y)
        {
            // Only red is read, since the grey images have equal channels.
            return ColorEn(x, y).R;
        }

        private int[] FilaDelPanel(int y, int ancho)
        {
            using (Bitmap captura = LeerPanel())
            {
                // One capture serves the whole row, reading red at each pixel centre.
                return Enumerable.Range(0, ancho).Select(x => EnPanel(x + 0.5, y + 0.5)).Select(p => (int)captura.GetPixel(p.X, p.Y).R).ToArray();
            }
        }

        private void Marcar(string casilla)
        {
            // OnClick on a CheckBox with the default AutoCheck also flips Checked, as a real click
            // does.
            Evento(Campo<CheckBox>(casilla), "OnClick", EventArgs.Empty);
        }

        private void Clic(MouseButtons boton, Point punto)
        {
            // Sends down, up and click in the order a real click produces them.
            Raton("OnMouseDown", boton, punto.X, punto.Y);
            Raton("OnMouseUp", boton, punto.X, punto.Y);
            Raton("OnMouseClick", boton, punto.X, punto.Y);
        }

        // Arrastre vertical con el botón izquierdo.
        private void Arrastrar(Point desde, int dy)
        {
            Raton("OnMouseDown", MouseButtons.Left, desde.X, desde.Y);
            // A single move from the press point delivers the whole vertical offset in one step.
            Raton("OnMouseMove", MouseButtons.Left, desde.X, desde.Y + dy);
            Raton("OnMouseUp", MouseButtons.Left, desde.X, desde.Y + dy);
        }

        private void DobleClicArrastrando(Point punto)
        {
            Raton("OnMouseDown", MouseButtons.Left, punto.X, punto.Y);
            // The double-click arrives while the button is still held, with a click count of 2.
            Raton("OnMouseDoubleClick", MouseButtons.Left, punto.X, punto.Y, 2);
            Raton("OnMouseUp", MouseButtons.Left, punto.X, punto.Y);
        }

        // Clic en la vista previa del archivo (en la primera página).
        private void Elegir(string archivo)
        {
            // The preview boxes are numbered from 1 in the order of dir_a_mostrar, and Esperar
            // gives the chosen file time to load.
            int indice = Array.FindIndex(Campo<string[]>("dir_a_mostrar"), r => Path.GetFileName(r) == archivo);
            Evento(Campo<PictureBox>("pictureBoxPrevia" + (indice + 1)), "OnClick", EventArgs.Empty);
            Esperar(100);
        }

        // Detiene el video y avanza cuadro a cuadro, al menos uno, hasta el frame dado.
        private void IrAlFrame(int frame)
        {
            Pulsar("buttonParar");
            // Always steps at least once, so the frame is redrawn even when it is already current,
            // and gives up after 8 steps without failing.
            for (int i = 0; i < 8 && (i == 0 || Campo<int>("num_frame_actual") != frame); i++)
            {
                Pulsar("buttonAvancePasoAPaso");
                Esperar(100);
            }
        }

        // Contesta el próximo aviso (MessageBox de Mono) cuyo texto contiene el dado.
        private System.Windows.Forms.Timer ResponderAviso(string contiene, string boton, Action<string> leer = null)
        {
            // Mono's message box keeps its text in the private field msgbox_text.
            Func<Form, string> texto = f => (string)f.GetType().GetField("msgbox_text", privado).GetValue(f);
            // An empty contiene matches any message box, and the timer from Responder is returned
            // so the caller can dispose it.
            return Responder<Form>(f => { leer?.Invoke(texto(f)); Boton(f, boton).PerformClick(); }, f => f.GetType().Name == "MessageBoxForm" && texto(f).Contains(contiene));
        }

        // Pulsa Guardar y llena el diálogo de Mono (un Form) como el usuario: pasa a su carpeta
        // personal (la última que recuerda puede ya no existir), elige el tipo (1 DCM, 2 BMP,
        // 3 JPEG) y escribe la ruta. Devuelve el aviso final, si lo hay; se_escribe dice si el
        // archivo debe quedar escrito.
        private string Guardar(string archivo, int tipo, string aviso_esperado, bool se_escribe = true)
        {
            Responder<Form>(d =>
            {
                Control lugares = d.Controls.Cast<Control>().Single(c => c.GetType().Name == "PopupButtonPanel");
                Evento(lugares.Controls.Cast<Control>().Single(c => c.Text == "Personal"), "OnClick", EventArgs.Empty);
                // Only controls of exactly the ComboBox type are kept. The drop-down list picks
                // the file type, and the editable box takes the full path.
                ComboBox[] listas = d.Controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).ToArray();
                listas.Single(c => c.DropDownStyle == ComboBoxStyle.DropDownList).SelectedIndex = tipo - 1;
                listas.Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = Path.Combine(carpeta, archivo);
                Boton(d, "Save").PerformClick();
            }, d => d.Text == "Save As");
            string aviso = null;
            // A using on null is allowed and disposes nothing, so when no notice is expected no
            // responder is set up.
            using (aviso_esperado != null ? ResponderAviso(aviso_esperado, "OK", t => aviso = t) : null)
            {
                Pulsar("buttonGuardar");
            }
            // Checked on every call, including cancelled saves where se_escribe is false.
            Assert.That(File.Exists(Path.Combine(carpeta, archivo)), Is.EqualTo(se_escribe), archivo);
            return aviso;
        }

        // Cierra el visor, borra el original y lo abre de nuevo en la carpeta con lo guardado.
        private void Reabrir()
        {
            ventana.Close();
            ventana.Dispose();
            // With the original gone, the saved file is the one the reopened viewer shows.
            File.Delete(Path.Combine(carpeta, "original.dcm"));
            AbrirVisor();
        }

        private static PreviewPageInfo[] Paginas(PrintPreviewDialog vista)
        {
            // Mono keeps the rendered pages in the control's private page_infos.
            return Privado<PreviewPageInfo[]>(vista.PrintPreviewControl, "page_infos");
        }

        // Los píxeles de texto (1, 1, 1) del overlay de mediciones, relativos al primero.
        private static string TextoDelRotulo(byte[] buffer, int ancho)
        {
            // Finds the indices of pixels whose three bytes are all 1 in an RGB buffer ancho
            // pixels wide.
            int[] texto = Enumerable.Range(0, buffer.Length / 3).Where(i => buffer[i * 3] == 1 && buffer[i * 3 + 1] == 1 && buffer[i * 3 + 2] == 1).ToArray();
            // Each index becomes row,column relative to the first row and the leftmost column;
            // with ancho 200, indices 2005 and 2207 give 0,0 and 1,2.
            return string.Join(" ", texto.Select(i => (i / ancho - texto[0] / ancho) + "," + (i % ancho - texto.Min(j => j % ancho))));
        }

        // El mismo rótulo escrito con el dibujo del programa sobre un overlay vacío.
        private static string Rotulo(string texto)
        {
            // The label is drawn by the program's own overlay routine at (10, 10) on an empty 200
            // × 200 buffer, so only its shape is compared with the window's overlay.
            Type tipo = typeof(VentanaPrincipal).Assembly.GetType("DicView.ProcesamientoImagenes");
            byte[] buffer = new byte[200 * 200 * 3];
            tipo.GetMethod("GenerarTextoOverlayConFondo").Invoke(Activator.CreateInstance(tipo), new object[] { texto, buffer, 200, 200, 10, 10, new Font("Tahoma", 10), Color.Red });
            return TextoDelRotulo(buffer, 200);
        }

        private static byte[] Mitades(int ancho, int alto, byte izquierda, byte derecha)
        {
            // The test x < ancho / 2 chooses the left value; with width 100, columns 0–49 take
            // izquierda and 50–99 take derecha.
            return Enumerable.Range(0, ancho * alto).Select(i => i % ancho < ancho / 2 ? izquierda : derecha).ToArray();
        }

        // Píxeles RGB: la mitad de arriba de un color y la de abajo de otro.
        private static byte[] MitadesRgb(int ancho, int alto, Color arriba, Color abajo)
        {
            // Rows above alto / 2 take arriba, and each pixel adds its R, G and B bytes in that
            // order.
            return Enumerable.Range(0, ancho * alto).Select(i => i / ancho < alto / 2 ? arriba : abajo).SelectMany(c => new[] { c.R, c.G, c.B }).ToArray();
        }

        private static byte[] Degradado(int ancho, int alto)
        {
            // Column × 4 is cast to a byte, which gives 0 to 252 across a 64-pixel row and wraps
            // past column 63.
            return Enumerable.Range(0, ancho * alto).Select(i => (byte)(i % ancho * 4)).ToArray();
        }
    }
}
