// Sustituye a IDicomImage, DicomImage y DicomImages de la biblioteca COM DicomObjects: lee y
// escribe archivos DICOM con GDCM y exporta el frame actual como BMP de 8 bits por muestra.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace DicomObjects
{
    // Los dos miembros que el visor llama a través de este molde.
    public interface IDicomImage
    {
        short Frame { get; set; }

        object ArrayExport(string format, int quality);
    }

    public class DicomImage : IDicomImage
    {
        // Lector de GDCM (sin leer en una imagen nueva): es el dueño del archivo, que GDCM libera
        // cuando lo suelta su último dueño, y decodifica los píxeles.
        private gdcm.ImageReader lector;
        private gdcm.File archivo;
        // Píxeles de todos los frames, decodificados la primera vez que se piden.
        private byte[] pixeles;
        private short num_frame;

        public DicomImage() : this(null)
        {
        }

        // Lee el archivo; lanza una excepción si no es una imagen DICOM o no se puede leer.
        internal DicomImage(string ruta)
        {
            lector = new gdcm.ImageReader();
            if (ruta != null)
            {
                lector.SetFileName(ruta);
                if (!lector.Read())
                {
                    throw new IOException("No se pudo leer el archivo DICOM " + ruta);
                }
            }
            archivo = lector.GetFile();
            Attributes = new DicomAttributes(archivo.GetDataSet(), archivo.GetHeader(), this);
        }

        public DicomAttributes Attributes { get; }

        // Cuenta desde 0; fuera de rango queda en el primero o el último.
        public short Frame
        {
            get { return num_frame; }
            set { num_frame = (short)Math.Max(0, Math.Min(value, FrameCount - 1)); }
        }

        public int FrameCount => Entero(0x0028, 0x0008, 1);

        public int SizeX => Entero(0x0028, 0x0011, 0);

        public int SizeY => Entero(0x0028, 0x0010, 0);

        // El primer Mask Frame Number del primer ítem de la Mask Subtraction Sequence, o 0.
        public int MaskFrame
        {
            get
            {
                DicomAttribute secuencia = Attributes[0x0028, 0x6100];
                DicomDataSets items = secuencia == null ? null : (DicomDataSets)secuencia.Value;
                DicomAttribute mascara = items == null || items.Count == 0 ? null : items[1].Attributes[0x0028, 0x6110];
                return mascara == null ? 0 : Convert.ToInt32(Primero(mascara));
            }
        }

        public string Name => Texto(0x0010, 0x0010);

        public string PatientID
        {
            get { return Texto(0x0010, 0x0020); }
            set { Attributes.Add(0x0010, 0x0020, value); }
        }

        // Un archivo BMP del frame actual con 8 bits por muestra: paleta de grises para una muestra,
        // BGR de 24 bits para tres; filas de abajo arriba y sin relleno, como lo leen sus llamadores
        // (cabecera y luego SizeX × SizeY × muestras bytes).
        public object ArrayExport(string format, int quality)
        {
            if (pixeles == null)
            {
                gdcm.Image imagen = lector.GetImage();
                pixeles = new byte[imagen.GetBufferLength()];
                imagen.GetBuffer(pixeles);
            }
            int ancho = SizeX;
            int alto = SizeY;
            int muestras = Entero(0x0028, 0x0002, 1);
            int bytes_muestra = Entero(0x0028, 0x0100, 8) / 8;
            bool con_signo = Entero(0x0028, 0x0103, 0) == 1;
            int cantidad = ancho * alto * muestras;
            int inicio = num_frame * cantidad * bytes_muestra;
            double[] valores = new double[cantidad];
            for (int i = 0; i < cantidad; i++)
            {
                int p = inicio + i * bytes_muestra;
                valores[i] = bytes_muestra == 1 ? pixeles[p] : con_signo ? BitConverter.ToInt16(pixeles, p) : BitConverter.ToUInt16(pixeles, p);
            }
            // GDCM entrega sin convertir el color YBR de JPEG: se pasa a RGB (ITU-R BT.601).
            string fotometrica = Texto(0x0028, 0x0004);
            for (int i = 0; muestras == 3 && fotometrica.StartsWith("YBR_FULL") && i < cantidad; i += 3)
            {
                double luma = valores[i];
                double cb = valores[i + 1] - 128;
                double cr = valores[i + 2] - 128;
                valores[i] = luma + 1.402 * cr;
                valores[i + 1] = luma - 0.344136 * cb - 0.714136 * cr;
                valores[i + 2] = luma + 1.772 * cb;
            }
            // Más de 8 bits guardados: ventana del archivo o, si no la trae, mínimo y máximo del frame.
            bool ventana = Entero(0x0028, 0x0101, 8) > 8;
            double centro = 0;
            double anchura = 0;
            if (ventana)
            {
                DicomAttribute c = Attributes[0x0028, 0x1050];
                DicomAttribute w = Attributes[0x0028, 0x1051];
                if (c != null && w != null)
                {
                    centro = Convert.ToDouble(Primero(c), CultureInfo.InvariantCulture);
                    anchura = Convert.ToDouble(Primero(w), CultureInfo.InvariantCulture);
                }
                else
                {
                    double minimo = valores.Min();
                    double maximo = valores.Max();
                    centro = (minimo + maximo) / 2 + 0.5;
                    anchura = maximo - minimo + 1;
                }
            }
            bool invertir = fotometrica == "MONOCHROME1";
            int bytes_pixel = muestras == 3 ? 3 : 1;
            int fila = ancho * bytes_pixel;
            int cabecera = 54 + (bytes_pixel == 1 ? 1024 : 0);
            byte[] bmp = new byte[cabecera + fila * alto];
            bmp[0] = (byte)'B';
            bmp[1] = (byte)'M';
            // Pares posición, valor de las dos cabeceras; en 26 van los planos (1) y los bits por píxel.
            int[] campos = { 2, bmp.Length, 10, cabecera, 14, 40, 18, ancho, 22, alto, 26, 1 + (bytes_pixel * 8 << 16), 34, fila * alto, 46, bytes_pixel == 1 ? 256 : 0 };
            for (int i = 0; i < campos.Length; i += 2)
            {
                BitConverter.GetBytes(campos[i + 1]).CopyTo(bmp, campos[i]);
            }
            for (int i = 0; i < 256 && bytes_pixel == 1; i++)
            {
                bmp[54 + 4 * i] = bmp[55 + 4 * i] = bmp[56 + 4 * i] = (byte)i;
            }
            for (int y = 0; y < alto; y++)
            {
                for (int x = 0; x < ancho; x++)
                {
                    for (int m = 0; m < bytes_pixel; m++)
                    {
                        // Ventana lineal de DICOM: centro - 0.5 va a la mitad de la escala.
                        double v = valores[(y * ancho + x) * muestras + bytes_pixel - 1 - m];
                        v = ventana ? ((v - (centro - 0.5)) / Math.Max(anchura - 1, 1) + 0.5) * 255 : v;
                        byte gris = (byte)Math.Max(0, Math.Min(255, v));
                        bmp[cabecera + (alto - 1 - y) * fila + x * bytes_pixel + m] = invertir ? (byte)(255 - gris) : gris;
                    }
                }
            }
            return bmp;
        }

        // Toma un BMP o JPEG como píxeles de esta imagen: MONOCHROME2 con una muestra si todo píxel
        // tiene R=G=B, si no RGB con tres, 8 bits; como captura secundaria con su propio UID, que
        // GDCM exige para escribir el archivo.
        public void FileImport(string path, string format, int quality)
        {
            int ancho;
            int alto;
            byte[] bgr;
            int paso;
            using (Bitmap origen = new Bitmap(path))
            {
                ancho = origen.Width;
                alto = origen.Height;
                BitmapData datos = origen.LockBits(new Rectangle(0, 0, ancho, alto), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                paso = datos.Stride;
                bgr = new byte[paso * alto];
                Marshal.Copy(datos.Scan0, bgr, 0, bgr.Length);
                origen.UnlockBits(datos);
            }
            List<int> posiciones = Enumerable.Range(0, alto).SelectMany(y => Enumerable.Range(0, ancho).Select(x => y * paso + x * 3)).ToList();
            bool gris = posiciones.All(p => bgr[p] == bgr[p + 1] && bgr[p + 1] == bgr[p + 2]);
            int muestras = gris ? 1 : 3;
            pixeles = posiciones.SelectMany(p => gris ? new[] { bgr[p] } : new[] { bgr[p + 2], bgr[p + 1], bgr[p] }).ToArray();
            Attributes.Add(0x0028, 0x0002, muestras);
            Attributes.Add(0x0028, 0x0004, gris ? "MONOCHROME2" : "RGB");
            if (!gris)
            {
                Attributes.Add(0x0028, 0x0006, 0);
            }
            Attributes.Add(0x0028, 0x0010, alto);
            Attributes.Add(0x0028, 0x0011, ancho);
            Attributes.Add(0x0028, 0x0100, 8);
            Attributes.Add(0x0028, 0x0101, 8);
            Attributes.Add(0x0028, 0x0102, 7);
            Attributes.Add(0x0028, 0x0103, 0);
            Attributes.Add(0x7FE0, 0x0010, pixeles);
            Attributes.Add(0x0008, 0x0016, "1.2.840.10008.5.1.4.1.1.7");
            Attributes.Add(0x0008, 0x0018, new gdcm.UIDGenerator().Generate());
        }

        // Escribe la imagen con todos sus atributos (VR explícita little endian); los del grupo 0002
        // van en la cabecera del archivo.
        public void WriteFile(string path, bool part10)
        {
            archivo.GetHeader().SetDataSetTransferSyntax(new gdcm.TransferSyntax(gdcm.TransferSyntax.TSType.ExplicitVRLittleEndian));
            gdcm.Writer escritor = new gdcm.Writer();
            escritor.SetFile(archivo);
            escritor.SetFileName(path);
            if (!escritor.Write())
            {
                throw new IOException("No se pudo escribir el archivo DICOM " + path);
            }
        }

        private int Entero(int grupo, int elemento, int si_falta)
        {
            DicomAttribute atributo = Attributes[grupo, elemento];
            return atributo == null ? si_falta : Convert.ToInt32(Primero(atributo));
        }

        private string Texto(int grupo, int elemento)
        {
            DicomAttribute atributo = Attributes[grupo, elemento];
            return atributo == null ? "" : Convert.ToString(Primero(atributo));
        }

        // El valor, o el primero si son varios.
        private static object Primero(DicomAttribute atributo)
        {
            object valor = atributo.Value;
            return valor is Array arreglo && !(valor is byte[]) ? arreglo.GetValue(0) : valor;
        }
    }

    public class DicomImages : List<DicomImage>
    {
        // Lee un archivo DICOM y lo agrega; lanza una excepción si no es una imagen DICOM o no se
        // puede leer.
        public void ReadFile(string path)
        {
            Add(new DicomImage(path));
        }
    }
}
