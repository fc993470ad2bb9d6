namespace DicView
{
    using System;
    using AxDicomObjects;
    using DicomObjects;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// Representa la ventana principal del programa.
    /// </summary>
    public partial class VentanaPrincipal : Form
    {
        /// <summary>
        /// Acts only in viewer and cine modes. In any other mode the click does nothing.
        /// </summary>
        private void buttonInfoDicom_Click(object sender, EventArgs e)
        {
            // Solo es aplicable a modo visor y cine, por tanto.
            if (this.modo_trabajo == ModosDelVisor.IMAGEN_DCM || this.modo_trabajo == ModosDelVisor.VIDEO_DCM)
            {
                // Se inicia la cuadro de dialogo con la información básica.
                using InformacionBasicaDicom info_dicom = new InformacionBasicaDicom();
                // Any failure, such as a file that cannot be read or a missing attribute, ends
                // with one generic error message, and no dialog is shown.
                try
                {                    
                    // Se abre la imagen que se quiere visualizar su información.
                    int pos_elemento_seleccionado = this.num_elemento_seleccionado + (this.num_picturebox_previas * this.num_pagina);
                    // The index is absolute across pages. For example, item 2 on page 3 with 9
                    // boxes per page gives 2 + 9 * 3 = 29. An index past the end of the list does
                    // nothing and shows no message.
                    if (this.dir_a_mostrar.Length > pos_elemento_seleccionado)
                    {
                        // The list is cleared first so that CurrentImage is the file just read and
                        // not a leftover image.
                        this.Viewer.Images.Clear();
                        this.Viewer.Images.ReadFile(this.dir_a_mostrar[pos_elemento_seleccionado]);

                        // Se coloca el nombre del paciente.
                        // The attributes read below have no per-field fallback. If one is absent,
                        // the outer catch shows the error and the dialog never opens.
                        info_dicom.SetNombrePaciente(Viewer.CurrentImage.Name);

                        // Se coloca el número del paciente.
                        info_dicom.SetIDPaciente(Viewer.CurrentImage.PatientID.ToString());

                        // Número de acceso.
                        info_dicom.SetNumeroAcceso(Viewer.CurrentImage.Attributes[0X0008, 0x0050].Value.ToString());

                        // Número de serie.
                        info_dicom.SetNumeroSerie(Viewer.CurrentImage.Attributes[0X0020, 0x0011].Value.ToString());

                        // Sexo del paciente.
                        info_dicom.SetSexoPaciente(Viewer.CurrentImage.Attributes[0X0010, 0x0040].Value.ToString());

                        // Nombre del instituto.
                        info_dicom.SetNombreInstituto(Viewer.CurrentImage.Attributes[0X0008, 0X0080].Value.ToString());

                        // Nombre del doctor que realizó el estudio.
                        info_dicom.SetNombreDoctor(Viewer.CurrentImage.Attributes[0X0008, 0x0090].Value.ToString());

                        // Nombre del estudio.
                        info_dicom.SetDescripcionEstudio(Viewer.CurrentImage.Attributes[0X0008, 0X1030].Value.ToString());

                        // Requisito del equipamiento.
                        info_dicom.SetEquipamiento(Viewer.CurrentImage.Attributes[0X0008, 0X1090].Value.ToString());

                        // Fabricante del equipo.
                        info_dicom.SetFabricante( Viewer.CurrentImage.Attributes[0X0008, 0X0070].Value.ToString());

                        // The value is resolved at run time. If the date is missing or is not a
                        // date, this throws, so it is caught here and "N/D" is shown instead of
                        // aborting the whole dialog.
                        try
                        {
                            info_dicom.SetFechaNacimiento(Viewer.CurrentImage.Attributes[0X0010,0X0030].Value.ToShortDateString());
                        }
                        catch (Exception)
                        {
                            info_dicom.SetFechaNacimiento("N/D");
                        }

                        // Same fallback as for the birth date, applied to the study date.
                        try
                        {
                            info_dicom.SetFechaEstudio(Viewer.CurrentImage.Attributes[0X0008, 0X0020].Value.ToShortDateString());
                        }
                        catch(Exception)
                        {
                            info_dicom.SetFechaEstudio("N/D");
                        }                        

                        // Se le da la función de que cuando aceptemos, podemos ver más información de forma opcional y del
                        //paciente.
                        info_dicom.ShowDialog();
                        StringBuilder texto_atributos;
                        InformacionCompletaDicom info_completa;
                         // This is read only after the modal dialog closes, so the full listing
                         // opens only if the user asked for it there.
                         if (info_dicom.GetInfoAvanzada())
                        {
                            // Se recupera la cadena de texto.
                            texto_atributos = new StringBuilder(256);

                            // Obtenemos todos los atributos de la imagen.
                    
                            AppendAttributes(texto_atributos, string.Empty, Viewer.CurrentImage.Attributes);

                            // Se crea la información avanzada completa.
                            info_completa = new InformacionCompletaDicom(texto_atributos.ToString());

                            // Se muestra la información.
                            info_completa.ShowDialog();
                            info_completa.Dispose();
                        }
                    }
                }
                catch (Exception)
                {
                    MessageBox.Show("Error al obtener la información dicom.", "Error.", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                }
            }              
        }
    }
}
