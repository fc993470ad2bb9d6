using System;
using System.Runtime.InteropServices;

namespace DicView
{
    /// <summary>
    /// Convierte los datos de C# en los punteros que recibe la biblioteca ProcesarImagenes.
    /// Las copias se hacen en memoria no administrada y quedan en manos de quien las recibe.
    /// </summary>
    public static unsafe class HerramientasCSharpACpp
    {
        /// <summary>
        /// Copia la cadena terminada en NUL (codificación ANSI), que ProcesarImagenes lee con
        /// Marshal.PtrToStringAnsi.
        /// </summary>
        public static sbyte* ConvertirStringASbytePtr(string cadena)
        {
            return (sbyte*)Marshal.StringToHGlobalAnsi(cadena);
        }

        /// <summary>
        /// Copia el arreglo en memoria no administrada, para que la biblioteca lo conserve aunque
        /// el arreglo original cambie.
        /// </summary>
        public static byte* CopiarByteArrayBytePtr(byte[] datos)
        {
            IntPtr copia = Marshal.AllocHGlobal(datos.Length);
            Marshal.Copy(datos, 0, copia, datos.Length);
            return (byte*)copia;
        }
    }
}
