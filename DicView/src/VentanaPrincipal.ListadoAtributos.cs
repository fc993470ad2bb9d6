/*
 * Builds a text listing of a DicomObjects attribute collection by appending one "(gggg,eeee) :
 * description : value" line per attribute to a caller-supplied StringBuilder. The value is
 * formatted according to the attribute: the pixel data group gets a fixed label, sequences recurse
 * into each item with a deeper prefix, arrays are joined or counted, and DA/TM values are shown as
 * short date or time. Every line ends with vbCrLf.
 */
using System;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.VisualBasic;

namespace DicView
{
	public partial class VentanaPrincipal : System.Windows.Forms.Form
	{ 

        /// <summary>
        /// Appends one text line per attribute of atributos to list, recursing into sequence items with
        /// prefix extended by "&gt;" so each nesting level is indented one more step.
        /// </summary>
        private void AppendAttributes(StringBuilder list, string prefix, DicomObjects.DicomAttributes atributos)
        {
            DicomObjects.DicomAttribute atributo;
            DicomObjects.DicomDataSets secuencia;
            object valor;
            int i;
            int j;
            // The collection is indexed from 1 to Count, and get_ItemByIndex takes a short, so
            // both the count and the loop index are cast to short.
            var num_atributos = (short)atributos.Count;
            for (i = 1; i <= num_atributos; i++)
            {
                atributo = atributos.get_ItemByIndex((short)i);
                // Group and element are written as four uppercase hex digits, so group 0x0010,
                // element 0x0020 prints as "(0010,0020)".
                list.Append(prefix).Append("(").Append(atributo.Group.ToString("X4")).Append(",").Append(atributo.Element.ToString("X4")).Append(") : ");
                // Padding only widens short descriptions to 30 characters so the values line up.
                // Longer descriptions are kept whole and push the value to the right.
                list.Append(atributo.Description.PadRight(30)).Append(": ");
                switch (atributo.Group)
                {
                    // Every element in this group is labelled "Pixel data" without reading its
                    // value, which keeps the listing short.
                    case 0x7FE0:
                        {
                            list.Append("Pixel data").Append(Constants.vbCrLf);
                            break;
                        }

                    default:
                        {
                            // An object-typed value is treated as a sequence. The cast below
                            // throws if it holds any other object.
                            if (Information.VarType(atributo.Value) == VariantType.Object)
                            {
                                secuencia = (DicomObjects.DicomDataSets)atributo.Value;
                                list.Append("Sequence of ").Append(secuencia.Count).Append(" items:").Append(Constants.vbCrLf);
                                var num_items = (short)secuencia.Count;
                                for (j = 1; j <= num_items; j++)
                                {
                                    // Each item is preceded by a separator line and one more
                                    // follows the last item, so a 2-item sequence prints 3
                                    // separators.
                                    list.Append(prefix).Append(">---------------").Append(Constants.vbCrLf);
                                    // Sequence items are indexed from 1.
                                    AppendAttributes(list, prefix + ">", secuencia[j].Attributes);
                                }

                                list.Append(prefix).Append(">---------------");
                                list.Append(Constants.vbCrLf);
                                break;
                            }
                            else
                            {
                                valor = atributo.Value;
                                // VariantType.Array is a flag combined with the element type, so
                                // any array variant compares at or above it.
                                if (Information.VarType(valor) >= VariantType.Array)
                                {
                                    var valores = (Array)valor;
                                    list.Append("Multiple values :");
                                    list.Append(Constants.vbCrLf);
                                    // The values line uses a fixed indent, not the nesting prefix.
                                    list.Append("              ");
                                    // UBound is the last index, not the length: with LBound 0,
                                    // up to 33 values are listed, and more are given as a count.
                                    if (Information.UBound(valores) > 32)
                                    {
                                        list.Append("Array of ").Append(valores.Length).Append(" elements");
                                    }
                                    else
                                    {
                                        var ultimo_indice = Information.UBound(valores);
                                        for (j = Information.LBound(valores); j <= ultimo_indice; j++)
                                        {
                                            // Values are separated by " : " except after the last,
                                            // so {1.5, 2} prints "1.5 : 2".
                                            list.Append(valores.GetValue(j));
                                            if (j != Information.UBound(valores))
                                            {
                                                list.Append(" : ");
                                            }
                                        }
                                    }

                                    list.Append(Constants.vbCrLf);
                                }
                                else if (atributo.VR == "DA" && Information.VarType(valor) != VariantType.Null)
                                {
                                    // A null DA or TM value skips this branch and falls through to
                                    // the last one, which appends nothing before the line break.
                                    var fecha = (DateTime)valor;
                                    list.Append(fecha.ToShortDateString());
                                    list.Append(Constants.vbCrLf);
                                }
                                else if (atributo.VR == "TM" && Information.VarType(valor) != VariantType.Null)
                                {
                                    var hora = (DateTime)valor;
                                    list.Append(hora.ToShortTimeString());
                                    list.Append(Constants.vbCrLf);
                                }
                                else
                                {
                                    // Any other value is appended using its ToString text.
                                    list.Append(valor).Append(Constants.vbCrLf);
                                }

                                break;
                            }
                        }
                }
            }
        }
    }
}
