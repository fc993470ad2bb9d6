/*
 * Exercises the DicomObjects classes end to end, building each DICOM file in a fresh temporary
 * folder. Each test reads its file with DicomImages.ReadFile and checks one area: typed attribute
 * values, the 8-bit BMP that ArrayExport produces, frame selection, or a round trip through
 * FileImport and WriteFile. The vr_implicita flag chooses how the files are written. SetUp resets
 * it because NUnit reuses one fixture instance for all its tests, so a test that sets it would
 * otherwise change the files of every test run after it.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using DicomObjects;
using NUnit.Framework;

namespace DicView.Pruebas
{
    // El reemplazo de DicomObjects sobre GDCM, con archivos DICOM armados byte a byte en una carpeta
    // temporal.
    [TestFixture]
    public class DicomObjectsPruebas : ArchivosDePrueba
    {

        [SetUp]
        public void CrearCarpeta()
        {
            // A random name under the temp path keeps each test's files apart, and TearDown
            // removes the folder together with everything in it.
            carpeta = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(carpeta);
            vr_implicita = false;
        }

        [TearDown]
        public void BorrarCarpeta()
        {
            Directory.Delete(carpeta, true);
        }

        [Test]
        public void ReadFileDaCadaValorConSuTipo()
        {
            string ruta = EscribirImagen("tipos.dcm", 1, 1, 1, 8, "MONOCHROME2", new byte[2],
                Texto(0x0008, 0x0008, "CS", "ORIGINAL\\PRIMARY"),
                Texto(0x0008, 0x0020, "DA", "20240315"),
                Texto(0x0008, 0x0030, "TM", "101530"),
                Texto(0x0008, 0x0050, "SH", ""),
                Texto(0x0010, 0x0010, "PN", "PEREZ^JUAN "),
                Texto(0x0020, 0x0013, "IS", "7 "),
                Elemento(0x0028, 0x6100, "SQ", Item(Texto(0x0028, 0x6101, "CS", "AVG_SUB"), US(0x0028, 0x6110, 4, 5))));
            DicomImages imagenes = new DicomImages();
            imagenes.ReadFile(ruta);
            DicomAttributes atributos = imagenes[0].Attributes;

            // Each value comes back typed by its VR: a backslash in CS splits the value into a
            // string array, DA gives a DateTime, and TM gives a DateTime whose time of day holds
            // the time.
            Assert.That(atributos[0x0008, 0x0008].Value, Is.EqualTo(new[] { "ORIGINAL", "PRIMARY" }));
            Assert.That(atributos[0x0008, 0x0020].Value, Is.EqualTo(new DateTime(2024, 3, 15)));
            Assert.That(atributos[0x0008, 0x0030].Value.TimeOfDay, Is.EqualTo(new TimeSpan(10, 15, 30)));
            // An element that is present but empty gives DBNull, while a missing tag makes the
            // indexer return null instead of throwing.
            Assert.That(atributos[0x0008, 0x0050].Value, Is.EqualTo(DBNull.Value));
            Assert.That(atributos[0x0010, 0x0010].Value, Is.EqualTo("PEREZ^JUAN"));
            Assert.That(atributos[0x0010, 0x0010].Description, Is.EqualTo("Patient's Name"));
            Assert.That(atributos[0x0020, 0x0013].Value, Is.EqualTo("7"));
            // Rows comes back as int, not as a 16-bit type.
            Assert.That(atributos[0x0028, 0x0010].Value, Is.EqualTo(1).And.TypeOf<int>());
            Assert.That(atributos[0x0010, 0x0030], Is.Null);
            // A sequence value is a DicomDataSets whose items are numbered from 1.
            DicomDataSets items = atributos[0x0028, 0x6100].Value;
            Assert.That(items.Count, Is.EqualTo(1));
            Assert.That(items[1].Attributes[0x0028, 0x6101].Value, Is.EqualTo("AVG_SUB"));
            // MaskFrame reports the first of the two values written in (0028,6110).
            Assert.That(imagenes[0].MaskFrame, Is.EqualTo(4));
            Assert.That(imagenes[0].Name, Is.EqualTo("PEREZ^JUAN"));
            // En el orden del archivo, desde 1: la cabecera primero y los píxeles al final.
            Assert.That(atributos.get_ItemByIndex(1).Group, Is.EqualTo(2));
            Assert.That(atributos.get_ItemByIndex((short)atributos.Count).Group, Is.EqualTo(0x7FE0));
        }

        [Test]
        public void ReadFileLanzaConUnArchivoQueNoEsDicom()
        {
            string ruta = Path.Combine(carpeta, "nota.txt");
            File.WriteAllText(ruta, "esto no es un archivo DICOM");
            DicomImages imagenes = new DicomImages();

            Assert.That(() => imagenes.ReadFile(ruta), Throws.Exception);
            // A failed read must not leave a partial image in the collection.
            Assert.That(imagenes, Is.Empty);
        }

        // 16 bits guardados en 12: ventana del archivo o, sin ella, mínimo y máximo; MONOCHROME1 se
        // invierte. El BMP lleva paleta de grises y filas de abajo arriba sin relleno; el
        // color YBR se pasa a RGB.
        [Test]
        public void ArrayExportLlevaA8BitsConVentanaOMinimoYMaximo()
        {
            // With center 1000.5 and width 2001 the stored values follow the DICOM linear window.
            // For example, 500 gives ((500 − 1000) / 2000 + 0.5) · 255 = 63.75, shown as 63, and
            // 2000 reaches exactly 255.
            ushort[] pixeles = { 0, 1000, 2000, 3000, 500, 1500 };
            DicomImages imagenes = new DicomImages();
            imagenes.ReadFile(EscribirImagen("ventana.dcm", 3, 2, 1, 16, "MONOCHROME2", pixeles.SelectMany(BitConverter.GetBytes).ToArray(),
                Texto(0x0028, 0x1050, "DS", "1000.5\\40"), Texto(0x0028, 0x1051, "DS", "2001\\400")));
            // Without a window the range runs from the minimum 0 to the maximum 3000, inverted for
            // MONOCHROME1: 500 gives (3000 − 500) / 3000 · 255 = 212.5, expected as 213.
            imagenes.ReadFile(EscribirImagen("minmax.dcm", 3, 2, 1, 16, "MONOCHROME1", pixeles.SelectMany(BitConverter.GetBytes).ToArray()));
            // The fourth byte pads the three samples to an even length.
            imagenes.ReadFile(EscribirImagen("ybr.dcm", 1, 1, 3, 8, "YBR_FULL", new byte[] { 76, 85, 255, 0 }));

            byte[] bmp = (byte[])imagenes[0].ArrayExport("bmp", 0);
            Assert.That(Encoding.ASCII.GetString(bmp, 0, 2), Is.EqualTo("BM"));
            // Reads the header fields at offsets 2, 10, 18, 22 and 28. File size 1084 = 54 header
            // bytes + 1024 palette bytes + 6 pixel bytes, and the other fields are pixel offset
            // 1078, width 3, height 2 and 8 bits. Six pixel bytes for two rows of three means the
            // rows carry no padding to four bytes.
            Assert.That(new[] { BitConverter.ToInt32(bmp, 2), BitConverter.ToInt32(bmp, 10), BitConverter.ToInt32(bmp, 18), BitConverter.ToInt32(bmp, 22), BitConverter.ToInt16(bmp, 28) },
                Is.EqualTo(new[] { 1084, 1078, 3, 2, 8 }));
            // Palette entry 200 starts at 54 + 4 · 200 and holds the same value in blue, green and
            // red.
            Assert.That(bmp.Skip(54 + 4 * 200).Take(3), Is.EqualTo(new byte[] { 200, 200, 200 }));
            // The bottom row comes first: 3000, 500, 1500 give 255, 63, 191, then the top row 0,
            // 1000, 2000 gives 0, 127, 255.
            Assert.That(bmp.Skip(1078), Is.EqualTo(new byte[] { 255, 63, 191, 0, 127, 255 }));
            Assert.That(((byte[])imagenes[1].ArrayExport("bmp", 0)).Skip(1078), Is.EqualTo(new byte[] { 0, 213, 128, 255, 170, 85 }));
            // Tres muestras YBR (JPEG) salen como BGR de 24 bits: este píxel es rojo.
            Assert.That(((byte[])imagenes[2].ArrayExport("bmp", 0)).Skip(54), Is.EqualTo(new byte[] { 0, 0, 254 }));
        }

        // Archivo en VR implícita: las VR salen del diccionario.
        [Test]
        public void FrameFueraDeRangoMuestraElPrimeroOElUltimo()
        {
            vr_implicita = true;
            // Three 2 × 2 frames filled with 10, 20 and 30, one byte per pixel, written frame
            // after frame.
            byte[] pixeles = new byte[] { 10, 20, 30 }.SelectMany(v => Enumerable.Repeat(v, 4)).ToArray();
            DicomImages imagenes = new DicomImages();
            imagenes.ReadFile(EscribirImagen("frames.dcm", 2, 2, 1, 8, "MONOCHROME2", pixeles, Texto(0x0028, 0x0008, "IS", "3 ")));
            DicomImage imagen = imagenes[0];

            Assert.That(imagen.FrameCount, Is.EqualTo(3));
            // Out-of-range frame numbers are clamped rather than rejected, both through the class
            // and through the IDicomImage interface: 5 becomes the last index 2 and −3 becomes 0.
            imagen.Frame = 5;
            Assert.That(imagen.Frame, Is.EqualTo(2));
            // Byte 1078 is the first pixel after the header and palette, so its value shows which
            // frame was exported.
            Assert.That(((byte[])imagen.ArrayExport("bmp", 0))[1078], Is.EqualTo(30));
            ((IDicomImage)imagen).Frame = -3;
            Assert.That(imagen.Frame, Is.EqualTo(0));
            Assert.That(((byte[])imagen.ArrayExport("bmp", 0))[1078], Is.EqualTo(10));
        }

        // Como al guardar del visor: BMP temporal con nombre de Windows, atributos (uno del grupo
        // 0002) y WriteFile; leído de nuevo conserva atributos y píxeles.
        [Test]
        public void FileImportYWriteFileSeLeenDeNuevo()
        {
            // Path.Combine keeps this name inside the temp folder only where it is not a rooted
            // path, as on Unix, where the backslashes and colon are all part of a single file
            // name.
            string bmp_temporal = Path.Combine(carpeta, @"c:\TEMP\IMG_A_DCM.bmp");
            using (Bitmap origen = new Bitmap(2, 2, PixelFormat.Format24bppRgb))
            {
                origen.SetPixel(0, 0, Color.Red);
                origen.SetPixel(1, 0, Color.Lime);
                origen.SetPixel(0, 1, Color.Blue);
                origen.SetPixel(1, 1, Color.White);
                origen.Save(bmp_temporal, ImageFormat.Bmp);
            }
            DicomImage nueva = new DicomImage();
            nueva.FileImport(bmp_temporal, "", 0);
            // Group and element are given in decimal: (short)8, (short)22 is tag (0008,0016) and
            // (short)16, (short)16 is (0010,0010). The group 2 element is read back from the
            // written file below.
            nueva.Attributes.Add((short)2, (short)2, "1.2.840.10008.5.1.4.1.1.7");
            nueva.Attributes.Add((short)8, (short)22, "1.2.840.10008.5.1.4.1.1.7");
            nueva.Attributes.Add((short)8, (short)24, "1.2.826.0.1.3680043.2.1418.11.1");
            nueva.Attributes.Add((short)16, (short)16, "PEREZ^ANA");
            nueva.PatientID = "ID7";
            string ruta = Path.Combine(carpeta, "guardada.dcm");
            nueva.WriteFile(ruta, true);

            DicomImages imagenes = new DicomImages();
            imagenes.ReadFile(ruta);
            DicomImage leida = imagenes[0];
            Assert.That(leida.Attributes[2, 2].Value, Is.EqualTo("1.2.840.10008.5.1.4.1.1.7"));
            // A 24-bit colour BMP gives the RGB photometric interpretation, while the grey BMP in
            // the next test gives MONOCHROME2.
            Assert.That(leida.Attributes[0x0028, 0x0004].Value, Is.EqualTo("RGB"));
            Assert.That(new object[] { leida.Name, leida.PatientID, leida.SizeX, leida.SizeY }, Is.EqualTo(new object[] { "PEREZ^ANA", "ID7", 2, 2 }));
            // BGR de 24 bits, fila de abajo primero: azul y blanco, luego rojo y verde.
            Assert.That(((byte[])leida.ArrayExport("bmp", 0)).Skip(54),
                Is.EqualTo(new byte[] { 255, 0, 0, 255, 255, 255, 0, 0, 255, 0, 255, 0 }));
        }

        // Un BMP gris da una muestra MONOCHROME2, y se escribe también sin UIDs agregados (el visor
        // guarda así cuando no se cargan los datos del estudio).
        [Test]
        public void FileImportDeUnBmpGrisDaUnaMuestra()
        {
            string bmp_temporal = Path.Combine(carpeta, "gris.bmp");
            using (Bitmap origen = new Bitmap(3, 1, PixelFormat.Format24bppRgb))
            {
                // Only the middle pixel is set and the rest stay 0, so every pixel has equal red,
                // green and blue and the import keeps a single sample.
                origen.SetPixel(1, 0, Color.FromArgb(90, 90, 90));
                origen.Save(bmp_temporal, ImageFormat.Bmp);
            }
            DicomImage nueva = new DicomImage();
            nueva.FileImport(bmp_temporal, "", 0);
            // (short)32, (short)16 is tag (0020,0010) written in decimal, and no UIDs are added
            // before writing.
            nueva.Attributes.Add((short)32, (short)16, "001");
            string ruta = Path.Combine(carpeta, "gris.dcm");
            nueva.WriteFile(ruta, true);

            DicomImages imagenes = new DicomImages();
            imagenes.ReadFile(ruta);
            Assert.That(imagenes[0].Attributes[0x0028, 0x0004].Value, Is.EqualTo("MONOCHROME2"));
            Assert.That(imagenes[0].Attributes[0x0028, 0x0002].Value, Is.EqualTo(1));
            // One 8-bit row of three pixels follows the 1078 bytes of header and palette: black,
            // 90, black.
            Assert.That(((byte[])imagenes[0].ArrayExport("bmp", 0)).Skip(1078), Is.EqualTo(new byte[] { 0, 90, 0 }));
        }
    }
}
