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
        /// Appends one text line per attribute of ob to list, recursing into sequence items with
        /// prefix extended by "&gt;" so each nesting level is indented one more step.
        /// </summary>
        private void AppendAttributes(StringBuilder list, string prefix, DicomObjects.DicomAttributes ob)
        {
            DicomObjects.DicomAttribute e;
            DicomObjects.DicomDataSets o;
            object var;
            int i;
            int j;
            // Indexing is 1-based, so the loop runs 1..Count inclusive; an empty collection
            // appends nothing.
            var loopTo = (short)ob.Count;
            for (i = 1; i <= loopTo; i++)
            {
                e = ob.get_ItemByIndex((short)i);
                list.Append(prefix).Append("(").Append(e.Group.ToString("X4")).Append(",").Append(e.Element.ToString("X4")).Append(") : ");
                list.Append(e.Description.PadRight(30)).Append(": ");
                // Any attribute in group 7FE0 is only named, so pixel data is never dumped as
                // text.
                switch (e.Group)
                {
                    case (short)0x7FE0:
                        {
                            list.Append("Pixel data").Append(Constants.vbCrLf);
                            break;
                        }

                    default:
                        {
                            // A value of object type is treated as a nested sequence of datasets;
                            // other values fall through to scalar or array formatting.
                            if (Information.VarType(e.Value) == VariantType.Object)
                            {
                                o = (DicomObjects.DicomDataSets)e.Value;
                                list.Append("Sequence of ").Append(o.Count).Append(" items:").Append(Constants.vbCrLf);
                                var loopTo1 = (short)o.Count;
                                for (j = 1; j <= loopTo1; j++)
                                {
                                    // Each item starts with a separator line, and one closing
                                    // separator follows the last item, so an empty sequence still
                                    // shows a single separator.
                                    list.Append(prefix).Append(">---------------").Append(Constants.vbCrLf);
                                    AppendAttributes(list, prefix + ">", o[j].Attributes);
                                }

                                list.Append(prefix).Append(">---------------");
                                list.Append(Constants.vbCrLf);
                                break;
                            }
                            else
                            {
                                var = e.Value;
                                // VarType flags arrays by adding the Array bit to the element
                                // type, so any value at or above Array is an array.
                                if (Information.VarType(var) >= VariantType.Array)
                                {
                                    var a = (Array)var;
                                    list.Append("Multiple values :");
                                    list.Append(Constants.vbCrLf);
                                    list.Append("              ");
                                    // UBound is the last index, not the length: with LBound 0,
                                    // up to 33 values are listed, and more are given as a count.
                                    if (Information.UBound(a) > 32)
                                    {
                                        list.Append("Array of ").Append(a.Length).Append(" elements");
                                    }
                                    else
                                    {
                                        var loopTo2 = Information.UBound(a);
                                        for (j = Information.LBound(a); j <= loopTo2; j++)
                                        {
                                            list.Append(a.GetValue(j));
                                            if (j != Information.UBound(a))
                                            {
                                                list.Append(" : ");
                                            }
                                        }
                                    }

                                    list.Append(Constants.vbCrLf);
                                }
                                else if (e.VR == "DA" & Information.VarType(var) != VariantType.Null)
                                {
                                    var dte = (DateTime)var;
                                    list.Append(dte.ToShortDateString());
                                    list.Append(Constants.vbCrLf);
                                }
                                else if (e.VR == "TM" & Information.VarType(var) != VariantType.Null)
                                {
                                    var tme = (DateTime)var;
                                    list.Append(tme.ToShortTimeString());
                                    list.Append(Constants.vbCrLf);
                                }
                                else
                                {
                                    list.Append(var).Append(Constants.vbCrLf);
                                }

                                break;
                            }
                        }
                }
            }
        }
    }
}
