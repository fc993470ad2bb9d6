// Sustituye a DicomAttributes, DicomAttribute, DicomDataSets y DicomDataSet de la biblioteca COM
// DicomObjects: los atributos de una imagen o de un ítem de secuencia, leídos y escritos con GDCM.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace DicomObjects
{
    public class DicomAttributes
    {
        // Elementos del conjunto de datos; cabecera es el grupo 0002 del archivo (null en un ítem).
        private gdcm.DataSet conjunto;
        private gdcm.DataSet cabecera;
        // Dueño de la memoria de GDCM que usan los conjuntos: se guarda para que no se libere antes.
        private object duenio;

        internal DicomAttributes(gdcm.DataSet conjunto, gdcm.DataSet cabecera, object duenio)
        {
            this.conjunto = conjunto;
            this.cabecera = cabecera;
            this.duenio = duenio;
        }

        public int Count => (int)conjunto.Size() + (cabecera == null ? 0 : (int)cabecera.Size());

        // El atributo (group, element), o null si no está.
        public DicomAttribute this[int group, int element]
        {
            get
            {
                gdcm.Tag tag = new gdcm.Tag((ushort)group, (ushort)element);
                gdcm.DataSet origen = Origen(group);
                return origen.FindDataElement(tag) ? new DicomAttribute(new gdcm.DataElement(origen.GetDataElement(tag))) : null;
            }
        }

        // Cuenta desde 1 en el orden del archivo: primero la cabecera y luego el conjunto de datos.
        public DicomAttribute get_ItemByIndex(short i)
        {
            return Elementos().ElementAt(i - 1);
        }

        // Agrega o reemplaza el atributo, con la VR del diccionario.
        public void Add(int group, int element, object value)
        {
            gdcm.Tag tag = new gdcm.Tag((ushort)group, (ushort)element);
            string vr = DicomAttribute.VRDe(tag, new gdcm.VR());
            byte[] datos = DicomAttribute.Codificar(vr, value);
            gdcm.DataElement elemento = new gdcm.DataElement(tag);
            elemento.SetVR(new gdcm.VR(gdcm.VR.GetVRType(vr)));
            elemento.SetByteValue(datos, new gdcm.VL((uint)datos.Length));
            Origen(group).Replace(elemento);
        }

        private gdcm.DataSet Origen(int grupo)
        {
            return grupo == 2 && cabecera != null ? cabecera : conjunto;
        }

        private IEnumerable<DicomAttribute> Elementos()
        {
            foreach (gdcm.DataSet origen in new[] { cabecera, conjunto }.Where(c => c != null))
            {
                for (gdcm.CSharpDataSet it = new gdcm.CSharpDataSet(origen); !it.IsAtEnd(); it.Next())
                {
                    yield return new DicomAttribute(new gdcm.DataElement(it.GetCurrent()));
                }
            }
        }
    }

    public class DicomAttribute
    {
        private const string VRS_TEXTO = "AE AS CS DA DS DT IS LO LT PN SH ST TM UC UI UR UT";
        private static readonly Encoding latin1 = Encoding.GetEncoding("ISO-8859-1");
        private static readonly string[] formatos_fecha = { "yyyyMMdd", "yyyy.MM.dd" };
        private static readonly string[] formatos_hora = { "HHmmss.FFFFFF", "HHmmss", "HHmm", "HH", "HH:mm:ss.FFFFFF", "HH:mm:ss" };
        private static readonly string[] formatos_fecha_hora = { "yyyyMMddHHmmss.FFFFFF", "yyyyMMddHHmmss", "yyyyMMddHHmm", "yyyyMMddHH", "yyyyMMdd", "yyyyMM", "yyyy" };

        // Copia propia del elemento de GDCM.
        private gdcm.DataElement elemento;

        internal DicomAttribute(gdcm.DataElement elemento)
        {
            this.elemento = elemento;
        }

        public short Group => unchecked((short)elemento.GetTag().GetGroup());

        public short Element => unchecked((short)elemento.GetTag().GetElement());

        public string VR => VRDe(elemento.GetTag(), elemento.GetVR());

        public string Description => gdcm.Global.GetInstance().GetDicts().GetDictEntry(elemento.GetTag()).GetName() ?? "";

        // Texto (sin blancos finales), int, double, DateTime, varios valores como arreglo, SQ como
        // DicomDataSets, vacío como DBNull y OB, OW, UN y demás binarios como byte[].
        public dynamic Value
        {
            get
            {
                string vr = VR;
                if (vr == "SQ")
                {
                    return new DicomDataSets(elemento.GetValueAsSQ());
                }
                gdcm.ByteValue valor = elemento.GetByteValue();
                uint largo = valor == null ? 0 : (uint)valor.GetLength();
                if (largo == 0)
                {
                    return DBNull.Value;
                }
                byte[] datos = new byte[largo];
                valor.GetBuffer(datos, largo);
                switch (vr)
                {
                    case "US": return Unico(Partir(datos, 2, p => (int)BitConverter.ToUInt16(datos, p)));
                    case "SS": return Unico(Partir(datos, 2, p => (int)BitConverter.ToInt16(datos, p)));
                    case "UL": return Unico(Partir(datos, 4, p => unchecked((int)BitConverter.ToUInt32(datos, p))));
                    case "SL": return Unico(Partir(datos, 4, p => BitConverter.ToInt32(datos, p)));
                    case "FL": return Unico(Partir(datos, 4, p => (double)BitConverter.ToSingle(datos, p)));
                    case "FD": return Unico(Partir(datos, 8, p => BitConverter.ToDouble(datos, p)));
                }
                if (!VRS_TEXTO.Contains(vr))
                {
                    return datos;
                }
                string texto = latin1.GetString(datos).TrimEnd(' ', '\0');
                if (vr == "LT" || vr == "ST" || vr == "UT")
                {
                    return texto;
                }
                return Unico(texto.Split('\\').Select(parte => ConvertirTexto(vr, parte.TrimEnd(' ', '\0'))).ToList());
            }
        }

        // La VR del elemento o, si el archivo no la trae (VR implícita), la del diccionario; de una
        // VR doble ("US or SS", "OB or OW") queda la primera.
        internal static string VRDe(gdcm.Tag tag, gdcm.VR vr)
        {
            if (vr.GetVRField() == gdcm.VR.VRType.INVALID)
            {
                vr = gdcm.Global.GetInstance().GetDicts().GetDictEntry(tag).GetVR();
            }
            string texto = gdcm.VR.GetVRString(vr.GetVRField()) ?? "";
            return texto.Length >= 2 && gdcm.VR.IsValid(texto.Substring(0, 2)) ? texto.Substring(0, 2) : "UN";
        }

        // Los bytes de un valor: byte[] tal cual, números en binario little endian y el resto como texto,
        // completados a largo par.
        internal static byte[] Codificar(string vr, object valor)
        {
            byte[] datos;
            switch (vr)
            {
                case "US": datos = BitConverter.GetBytes(Convert.ToUInt16(valor)); break;
                case "SS": datos = BitConverter.GetBytes(Convert.ToInt16(valor)); break;
                case "UL": datos = BitConverter.GetBytes(Convert.ToUInt32(valor)); break;
                case "SL": datos = BitConverter.GetBytes(Convert.ToInt32(valor)); break;
                case "FL": datos = BitConverter.GetBytes(Convert.ToSingle(valor)); break;
                case "FD": datos = BitConverter.GetBytes(Convert.ToDouble(valor)); break;
                default: datos = valor as byte[] ?? latin1.GetBytes(Convert.ToString(valor, CultureInfo.InvariantCulture)); break;
            }
            if (datos.Length % 2 == 1)
            {
                datos = datos.Concat(new[] { vr == "UI" || !VRS_TEXTO.Contains(vr) ? (byte)0 : (byte)' ' }).ToArray();
            }
            return datos;
        }

        private static object ConvertirTexto(string vr, string texto)
        {
            switch (vr)
            {
                case "DA": return DateTime.ParseExact(texto, formatos_fecha, CultureInfo.InvariantCulture, DateTimeStyles.None);
                case "TM": return DateTime.ParseExact(texto, formatos_hora, CultureInfo.InvariantCulture, DateTimeStyles.None);
                case "DT": return DateTime.ParseExact(texto.Split('+', '-')[0], formatos_fecha_hora, CultureInfo.InvariantCulture, DateTimeStyles.None);
                default: return texto;
            }
        }

        private static List<object> Partir(byte[] datos, int tamanio, Func<int, object> leer)
        {
            return Enumerable.Range(0, datos.Length / tamanio).Select(i => leer(i * tamanio)).ToList();
        }

        // Un solo valor tal cual; varios, como arreglo del tipo de los valores.
        private static object Unico(List<object> valores)
        {
            if (valores.Count == 1)
            {
                return valores[0];
            }
            Array arreglo = Array.CreateInstance(valores[0].GetType(), valores.Count);
            for (int i = 0; i < valores.Count; i++)
            {
                arreglo.SetValue(valores[i], i);
            }
            return arreglo;
        }
    }

    public class DicomDataSets
    {
        // El puntero de GDCM mantiene viva la secuencia y con ella los conjuntos de sus ítems.
        private gdcm.SmartPtrSQ secuencia;

        internal DicomDataSets(gdcm.SmartPtrSQ secuencia)
        {
            this.secuencia = secuencia;
        }

        public int Count => secuencia.GetPointer() == null ? 0 : (int)secuencia.GetNumberOfItems();

        // Cuenta desde 1.
        public DicomDataSet this[int i] => new DicomDataSet(new DicomAttributes(secuencia.GetItem((uint)i).GetNestedDataSet(), null, this));
    }

    public class DicomDataSet
    {
        internal DicomDataSet(DicomAttributes atributos)
        {
            Attributes = atributos;
        }

        public DicomAttributes Attributes { get; }
    }
}
