using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;

namespace DicView.Pruebas
{
    // La ventana principal abierta en una carpeta que llena cada prueba, como la abre el programa
    // al iniciarse en ella. Los controles y campos privados se leen por reflexión y el ratón se
    // simula con los métodos On... de cada control.
    public class VisorDePrueba : ArchivosDePrueba
    {
        protected VentanaPrincipal ventana;
        private string directorio_anterior;

        [SetUp]
        public void CrearCarpetaVisor()
        {
            carpeta = Path.Combine(Path.GetTempPath(), "visor_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(carpeta);
            directorio_anterior = Directory.GetCurrentDirectory();
        }

        [TearDown]
        public void CerrarVisor()
        {
            if (ventana != null)
            {
                ventana.Close();
                ventana.Dispose();
                ventana = null;
            }
            Directory.SetCurrentDirectory(directorio_anterior);
            Directory.Delete(carpeta, true);
        }

        // Inicia la ventana en la carpeta de la prueba y espera a que cargue el primer elemento.
        protected void AbrirVisor()
        {
            Directory.SetCurrentDirectory(carpeta);
            ventana = new VentanaPrincipal();
            ventana.Show();
            Esperar(300);
        }

        protected void Esperar(int milisegundos)
        {
            DateTime fin = DateTime.Now.AddMilliseconds(milisegundos);
            while (DateTime.Now < fin)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        protected bool EsperarHasta(Func<bool> condicion, int milisegundos = 3000)
        {
            DateTime fin = DateTime.Now.AddMilliseconds(milisegundos);
            while (!condicion() && DateTime.Now < fin)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
            return condicion();
        }

        protected T Campo<T>(string nombre)
        {
            return (T)typeof(VentanaPrincipal).GetField(nombre, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ventana);
        }

        protected void Llamar(string metodo, params object[] argumentos)
        {
            typeof(VentanaPrincipal).GetMethod(metodo, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(ventana, argumentos);
        }

        // Un evento del usuario sobre un control: OnClick, OnMouseDown, OnMouseWheel...
        protected void Evento(Control control, string metodo, EventArgs argumentos)
        {
            control.GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { argumentos.GetType() }, null).Invoke(control, new object[] { argumentos });
            Application.DoEvents();
        }

        protected void Raton(string metodo, MouseButtons boton, int x, int y, int clics = 1, int delta = 0)
        {
            Evento(Campo<Panel>("panelPrincipal"), metodo, new MouseEventArgs(boton, clics, x, y, delta));
        }

        protected void Tecla(Keys tecla)
        {
            Evento(Campo<Panel>("panelPrincipal"), "OnPreviewKeyDown", new PreviewKeyDownEventArgs(tecla));
        }

        protected void Pulsar(string boton)
        {
            Campo<Button>(boton).PerformClick();
            Application.DoEvents();
        }

        protected void ElegirModo(string modo)
        {
            ComboBox modos = Campo<ComboBox>("comboBoxModoTrabajo");
            modos.SelectedIndex = modos.Items.IndexOf(modo);
            Esperar(100);
        }

        // El archivo que muestra el panel, con la página y la casilla elegidas.
        protected string ElementoMostrado()
        {
            int elemento = Campo<int>("num_elemento_seleccionado") + Campo<int>("num_pagina") * Campo<int>("num_picturebox_previas");
            return Path.GetFileName(Campo<string[]>("dir_a_mostrar")[elemento]);
        }

        // El texto del overlay que da ProcesarImagenes para el frame, "Im: 0003/0010".
        protected string TextoFrameOverlay()
        {
            object procesar = Campo<object>("procesar_imagen_cpp");
            return (string)procesar.GetType().GetField("dato_frame", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(procesar);
        }

        protected Bitmap LeerPanel()
        {
            Panel panel = Campo<Panel>("panelPrincipal");
            Application.DoEvents();
            Bitmap captura = new Bitmap(panel.Width, panel.Height, PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(captura))
            {
                g.CopyFromScreen(panel.PointToScreen(Point.Empty), Point.Empty, panel.Size);
            }
            return captura;
        }

        // Responde el primer diálogo de tipo T que se abra (un modal lo abre el programa, y la
        // prueba contesta como lo haría el usuario); cual elige entre los de ese tipo. Devuelve el
        // temporizador que lo espera, para dejar de esperar un diálogo que no debe abrirse.
        protected System.Windows.Forms.Timer Responder<T>(Action<T> respuesta, Func<T, bool> cual = null) where T : Form
        {
            System.Windows.Forms.Timer temporizador = new System.Windows.Forms.Timer { Interval = 50 };
            temporizador.Tick += (s, e) =>
            {
                T dialogo = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (cual == null || cual(f)));
                if (dialogo != null)
                {
                    temporizador.Stop();
                    temporizador.Dispose();
                    respuesta(dialogo);
                }
            };
            temporizador.Start();
            return temporizador;
        }

        // Imagen DICOM gris de 8 bits (o un video con frames) con los datos del estudio que lee el visor.
        // otros: elementos que se agregan a los del estudio.
        protected string EscribirDicomEstudio(string nombre, int ancho, int alto, int frames, byte[] pixeles, params byte[][] otros)
        {
            return EscribirImagen(nombre, ancho, alto, 1, 8, "MONOCHROME2", pixeles, new[] {
                Texto(0x0008, 0x0020, "DA", "20240315"), Texto(0x0008, 0x0030, "TM", "101530"), Texto(0x0008, 0x0060, "CS", "OT"),
                Texto(0x0008, 0x0070, "LO", "Fabricante"), Texto(0x0008, 0x0080, "LO", "Hospital Central"), Texto(0x0008, 0x0090, "PN", "DR^LOPEZ"),
                Texto(0x0008, 0x1030, "LO", "Estudio de prueba"), Texto(0x0008, 0x1090, "LO", "Modelo X"),
                Texto(0x0010, 0x0010, "PN", "PEREZ^JUAN"), Texto(0x0010, 0x0020, "LO", "ID123"), Texto(0x0010, 0x0030, "DA", "19800101"),
                Texto(0x0010, 0x0040, "CS", "M"), Texto(0x0018, 0x1063, "DS", "33.3"), Texto(0x0020, 0x0010, "SH", "77"),
                Texto(0x0020, 0x0011, "IS", "3"), Texto(0x0028, 0x0008, "IS", frames.ToString()) }.Concat(otros).ToArray());
        }

        // Píxeles de un frame cuyo gris es el valor dado.
        protected static byte[] Frames(int ancho, int alto, params byte[] grises)
        {
            return grises.SelectMany(g => Enumerable.Repeat(g, ancho * alto)).ToArray();
        }
    }
}
