/*
 * Writes test fixture files into carpeta: DICOM files built byte by byte and small RIFF AVI files.
 * EscribirImagen builds the Image Pixel elements through US and Texto, sorts them by tag together
 * with any extra elements, appends the pixel data and hands everything to EscribirDicom. US and
 * Texto go through Elemento, which lays out each element according to vr_implicita. EscribirDicom
 * reads vr_implicita again for the transfer syntax it writes, so the flag must not change between
 * building the elements and writing the file. EscribirAvi builds nested chunks whose sizes are
 * patched in after each body is written.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace DicView.Pruebas
{
    // Archivos que escriben las pruebas: DICOM armados byte a byte y AVI mínimos.
    public class ArchivosDePrueba
    {
        /// <summary>
        /// Folder that EscribirDicom combines with each file name; it must be set before anything
        /// is written.
        /// </summary>
        protected string carpeta;
        // Los elementos que arman los ayudantes van en VR implícita cuando está puesto.
        protected bool vr_implicita;

        /// <summary>
        /// bits 16 gives Bits Stored 12, High Bit 11 and pixel data as OW; any other value gives 8,
        /// 7 and OB. Pixel Representation is always 0 (unsigned). Each element in otros must be a
        /// complete encoded element, as Elemento returns.
        /// </summary>
        protected string EscribirImagen(string nombre, int ancho, int alto, int muestras, int bits, string fotometrica, byte[] pixeles, params byte[][] otros)
        {
            byte[][] elementos =
            {
                US(0x0028, 0x0002, (ushort)muestras),
                Texto(0x0028, 0x0004, "CS", fotometrica),
                US(0x0028, 0x0010, (ushort)alto),
                US(0x0028, 0x0011, (ushort)ancho),
                US(0x0028, 0x0100, (ushort)bits),
                US(0x0028, 0x0101, (ushort)(bits == 16 ? 12 : 8)),
                US(0x0028, 0x0102, (ushort)(bits == 16 ? 11 : 7)),
                US(0x0028, 0x0103, 0),
            };
            // Los elementos van en orden de etiqueta, con los píxeles al final.
            return EscribirDicom(nombre, elementos.Concat(otros).OrderBy(e => BitConverter.ToUInt16(e, 0)).ThenBy(e => BitConverter.ToUInt16(e, 2))
                .Concat(new[] { Elemento(0x7FE0, 0x0010, bits == 16 ? "OW" : "OB", pixeles) }).ToArray());
        }

        // Preámbulo, "DICM", cabecera 0002 en VR explícita y los elementos, en el orden dado.
        protected string EscribirDicom(string nombre, params byte[][] elementos)
        {
            // The header holds a single element, the Transfer Syntax UID: implicit VR little
            // endian (1.2.840.10008.1.2) or explicit VR little endian (1.2.840.10008.1.2.1).
            byte[] cabecera = Texto(0x0002, 0x0010, "UI", vr_implicita ? "1.2.840.10008.1.2" : "1.2.840.10008.1.2.1");
            string ruta = Path.Combine(carpeta, nombre);
            // 128 zero bytes, then "DICM", as in the DICOM Part 10 file layout.
            File.WriteAllBytes(ruta, new byte[128].Concat(Encoding.ASCII.GetBytes("DICM")).Concat(cabecera).Concat(elementos.SelectMany(e => e)).ToArray());
            return ruta;
        }

        protected byte[] Texto(ushort grupo, ushort numero, string vr, string texto)
        {
            // DICOM values need an even length, so odd text gets one pad byte: NUL for UI, a space
            // otherwise. For example "RGB" becomes "RGB " (4 bytes), and the 17-character UID
            // 1.2.840.10008.1.2 becomes 18 bytes.
            return Elemento(grupo, numero, vr, Encoding.ASCII.GetBytes(texto.Length % 2 == 1 ? texto + (vr == "UI" ? "\0" : " ") : texto));
        }

        protected byte[] US(ushort grupo, ushort numero, params ushort[] valores)
        {
            // Each value takes two bytes in BitConverter order, so US(g, e, 1, 2) gives a 4-byte
            // value.
            return Elemento(grupo, numero, "US", valores.SelectMany(BitConverter.GetBytes).ToArray());
        }

        // Etiqueta, VR (salvo en VR implícita, que no alcanza al grupo 0002), largo de 2 o de 4 bytes
        // según la VR, y el valor.
        protected byte[] Elemento(ushort grupo, ushort numero, string vr, byte[] valor)
        {
            MemoryStream salida = new MemoryStream();
            BinaryWriter escritor = new BinaryWriter(salida);
            // BinaryWriter always writes little endian, so the tag is group then element, as
            // EscribirImagen's sort reads it back.
            escritor.Write(grupo);
            escritor.Write(numero);
            if (vr_implicita && grupo != 2)
            {
                // Implicit VR: no VR, only a 4-byte length.
                escritor.Write(valor.Length);
            }
            else if ("OB OW SQ UN".Contains(vr))
            {
                // These VRs take two zero reserved bytes and then a 4-byte length.
                escritor.Write(Encoding.ASCII.GetBytes(vr));
                escritor.Write((ushort)0);
                escritor.Write(valor.Length);
            }
            else
            {
                escritor.Write(Encoding.ASCII.GetBytes(vr));
                // The length is cast to ushort, so values written with a short VR must stay under
                // 65536 bytes.
                escritor.Write((ushort)valor.Length);
            }
            escritor.Write(valor);
            return salida.ToArray();
        }

        // Un ítem de secuencia de largo definido con los elementos dados.
        protected static byte[] Item(params byte[][] elementos)
        {
            byte[] contenido = elementos.SelectMany(e => e).ToArray();
            // Item tag (FFFE,E000) and a 4-byte length with no VR, as items always have; since the
            // length is given, no item delimiter follows.
            return BitConverter.GetBytes((ushort)0xFFFE).Concat(BitConverter.GetBytes((ushort)0xE000)).Concat(BitConverter.GetBytes(contenido.Length)).Concat(contenido).ToArray();
        }

        // Un AVI mínimo: hdrl (avih a 25 fps y strl con strh y strf) y movi con un bloque por frame
        protected static void EscribirAvi(string ruta, int ancho, int alto, short bits, int compresion, byte[] paleta, params byte[][] frames)
        {
            using (var w = new BinaryWriter(File.Create(ruta)))
            {
                void Id(string id) => w.Write(Encoding.ASCII.GetBytes(id));
                // Writes the id and a placeholder size, the optional form type and the body, then
                // goes back to patch the size. The size counts everything after the size field,
                // the type included; for example a 3-byte frame gives size 3. When the chunk ends
                // at an odd offset, a pad byte is added after it and not counted.
                void Bloque(string id, string tipo, Action cuerpo)
                {
                    Id(id);
                    long inicio = w.BaseStream.Position;
                    w.Write(0);
                    if (tipo != null) Id(tipo);
                    cuerpo();
                    long fin = w.BaseStream.Position;
                    w.BaseStream.Position = inicio;
                    w.Write((int)(fin - inicio - 4));
                    w.BaseStream.Position = fin;
                    if ((fin & 1) != 0) w.Write((byte)0);
                }
                Bloque("RIFF", "AVI ", () =>
                {
                    Bloque("LIST", "hdrl", () =>
                    {
                        // avih: 40000 µs per frame (25 fps), the total frame count at offset 16,
                        // width and height at 32 and 36, and the rest zero, for 56 bytes.
                        Bloque("avih", null, () => { w.Write(40000); w.Write(new byte[12]); w.Write(frames.Length); w.Write(new byte[12]); w.Write(ancho); w.Write(alto); w.Write(new byte[16]); });
                        Bloque("LIST", "strl", () =>
                        {
                            // strh: type "vids" and the handler set to compresion, then 48 zero
                            // bytes, for 56 bytes.
                            Bloque("strh", null, () => { Id("vids"); w.Write(compresion); w.Write(new byte[48]); });
                            // strf is a 40-byte BITMAPINFOHEADER (planes 1, bits, compression,
                            // then 20 zero bytes) followed directly by the palette bytes; paleta
                            // cannot be null, so pass an empty array when there is no palette.
                            Bloque("strf", null, () => { w.Write(40); w.Write(ancho); w.Write(alto); w.Write((short)1); w.Write(bits); w.Write(compresion); w.Write(new byte[20]); w.Write(paleta); });
                        });
                    });
                    Bloque("LIST", "movi", () =>
                    {
                        foreach (var frame in frames)
                        {
                            // "00db" marks an uncompressed frame of stream 0 when compresion is 0,
                            // and "00dc" a compressed one.
                            Bloque(compresion == 0 ? "00db" : "00dc", null, () => w.Write(frame));
                        }
                    });
                });
            }
        }
    }
}
