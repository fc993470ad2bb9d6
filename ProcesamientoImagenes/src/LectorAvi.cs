using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

namespace ProcesamientoImagenes
{
    /// <summary>
    /// Lector de archivos AVI (RIFF) cuyo video son DIB sin comprimir de 8 o 24 bits o MJPEG.
    /// Lee las cabeceras y la posición de cada frame al abrirse; el archivo queda abierto hasta
    /// Dispose, para leer frames seguidos sin volver a analizarlo.
    /// </summary>
    internal unsafe class LectorAvi : IDisposable
    {
        public readonly string ruta;
        public int ancho, alto, bits, micro_seg_por_frame;
        private int compresion;
        private bool en_video;
        private byte[] paleta;
        private readonly List<long> posiciones = new List<long>();
        private readonly List<int> tamanios = new List<int>();
        private readonly FileStream flujo;
        private readonly BinaryReader lector;

        public int NumeroFrames { get { return posiciones.Count; } }

        // Lanza una excepción si el archivo no se puede abrir o no es un AVI con video
        public LectorAvi(string ruta)
        {
            this.ruta = ruta;
            flujo = File.OpenRead(ruta);
            lector = new BinaryReader(flujo);
            try
            {
                string riff = LeerId();
                lector.ReadInt32();
                if (riff != "RIFF" || LeerId() != "AVI ")
                {
                    throw new InvalidDataException("No es un archivo AVI");
                }
                LeerBloques(flujo.Length, false);
                if (ancho <= 0 || alto == 0 || posiciones.Count == 0)
                {
                    throw new InvalidDataException("El AVI no tiene frames de video");
                }
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        public void Dispose()
        {
            flujo.Dispose();
        }

        private string LeerId()
        {
            return Encoding.ASCII.GetString(lector.ReadBytes(4));
        }

        // Recorre los bloques RIFF hasta la posición fin; dentro de 'movi' anota los frames
        private void LeerBloques(long fin, bool en_movi)
        {
            while (flujo.Position + 8 <= fin)
            {
                string id = LeerId();
                int tamanio = lector.ReadInt32();
                long siguiente = flujo.Position + tamanio + (tamanio & 1);
                if (id == "LIST")
                {
                    string tipo = LeerId();
                    LeerBloques(siguiente, en_movi || tipo == "movi");
                }
                else if (en_movi && (id == "00db" || id == "00dc"))
                {
                    posiciones.Add(flujo.Position);
                    tamanios.Add(tamanio);
                }
                else if (id == "avih")
                {
                    micro_seg_por_frame = lector.ReadInt32();
                }
                else if (id == "strh")
                {
                    en_video = LeerId() == "vids";
                }
                else if (id == "strf" && en_video)
                {
                    // BITMAPINFOHEADER, seguido de la paleta en 8 bits
                    int tamanio_cabecera = lector.ReadInt32();
                    ancho = lector.ReadInt32();
                    alto = lector.ReadInt32();
                    lector.ReadInt16();
                    bits = lector.ReadInt16();
                    compresion = lector.ReadInt32();
                    flujo.Position += tamanio_cabecera - 20;
                    paleta = lector.ReadBytes(Math.Max(0, tamanio - tamanio_cabecera));
                    en_video = false;
                }
                flujo.Position = siguiente;
            }
        }

        // Lee el frame (desde 0) como cuadro BGR; null si no existe o su formato no se lee.
        // Lanza ArgumentException si un frame MJPEG no se puede decodificar.
        public Cuadro LeerFrame(int frame)
        {
            if (frame < 0 || frame >= posiciones.Count)
            {
                return null;
            }
            flujo.Position = posiciones[frame];
            byte[] datos = lector.ReadBytes(tamanios[frame]);
            if (compresion != 0)
            {
                // MJPEG: cada frame es un JPEG completo
                using (var imagen = new Bitmap(new MemoryStream(datos)))
                {
                    return Cuadro.DesdeBitmap(imagen);
                }
            }
            // DIB sin comprimir: filas rellenas a 4 bytes, de abajo arriba si el alto es positivo
            int paso = (ancho * bits / 8 + 3) & ~3;
            if ((bits != 8 && bits != 24) || datos.Length < paso * Math.Abs(alto))
            {
                return null;
            }
            fixed (byte* inicio = datos)
            {
                return Cuadro.DesdeFilas(inicio, ancho, Math.Abs(alto), paso, alto > 0, bits / 8, paleta);
            }
        }
    }
}
