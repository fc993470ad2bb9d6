/*
 * Checks the contrast lookup table of the Gamma dialog and the millimetres-per-pixel constant of
 * the Calibracion dialog, driving both as a user would. The table is built through its generator
 * and read through its getter. Calibration is set by typing into the dialog's only text box and
 * pressing Aceptar while a timer dismisses any warning box that opens.
 */
using System.Linq;
using System.Windows.Forms;
using NUnit.Framework;

namespace DicView.Pruebas
{
    /// <summary>
    /// Reglas de los diálogos: la tabla del realce de contraste y la aritmética de la calibración.
    /// </summary>
    [TestFixture]
    public class DialogosPruebas
    {
        [Test]
        public void LUTLinealRedondeaYRecorta()
        {
            Gamma gamma = new Gamma(null);
            // The expected values fit slope times input, rounded and clipped to 255: 10 · 1.8 =
            // 18, 141 · 1.8 = 253.8 gives 254, and 142 · 1.8 = 255.6 is clipped.
            gamma.GenerarLUT(1.8, 0);
            byte[] lut = gamma.GetLUT();
            Assert.That(new[] { lut[0], lut[10], lut[141], lut[142], lut[255] }, Is.EqualTo(new byte[] { 0, 18, 254, 255, 255 }));
            // The second argument is subtracted after the slope: 60 · 2 − 100 = 20, 40 · 2 − 100
            // is negative and gives 0, and 178 · 2 − 100 = 256 gives 255.
            gamma.GenerarLUT(2, 100);
            lut = gamma.GetLUT();
            Assert.That(new[] { lut[40], lut[60], lut[177], lut[178] }, Is.EqualTo(new byte[] { 0, 20, 254, 255 }));
        }

        [Test]
        public void LUTSigmaYVueltaALineal()
        {
            Gamma gamma = new Gamma(null);
            // Type 1 switches to the sigma curve, which stays in use across regenerations until
            // SetTipoRealce(0) returns to the straight line.
            gamma.SetTipoRealce(1);
            gamma.GenerarLUT(1, 0);
            byte[] lut = gamma.GetLUT();
            Assert.That(new[] { lut[0], lut[64], lut[128], lut[255] }, Is.EqualTo(new byte[] { 5, 31, 128, 250 }));
            gamma.GenerarLUT(2, 0);
            Assert.That(gamma.GetLUT()[255], Is.EqualTo(255));
            gamma.SetTipoRealce(0);
            gamma.GenerarLUT(1, 0);
            Assert.That(gamma.GetLUT()[64], Is.EqualTo(64));
        }

        [Test]
        public void CalibracionRechazaDatosInvalidos()
        {
            using (Calibracion dialogo = new Calibracion(25))
            {
                dialogo.Show();
                foreach (string dato in new[] { "", "abc", "0", "-5" })
                {
                    Assert.That(Pulsar(dialogo, dato), Is.True, "sin aviso para '" + dato + "'");
                    Assert.That(dialogo.Visible, Is.True);
                    Assert.That(dialogo.GetConstanteCalibracion(), Is.EqualTo(-1));
                }
            }
        }

        [Test]
        public void CalibracionDaMilimetrosPorPixel()
        {
            using (Calibracion dialogo = new Calibracion(25))
            {
                dialogo.Show();
                Assert.That(Pulsar(dialogo, "5"), Is.False);
                Assert.That(dialogo.Visible, Is.False);
                // Entering 5 mm over the 25 passed to the constructor gives 5 / 25 = 0.2 mm per
                // pixel, and a valid entry closes the dialog without any warning.
                Assert.That(dialogo.GetConstanteCalibracion(), Is.EqualTo(0.2).Within(1e-12));
            }
        }

        /// <summary>
        /// Escribe el dato y pulsa Aceptar como lo haría el usuario. Un temporizador cierra el
        /// aviso que abra el diálogo; devuelve si hubo aviso.
        /// </summary>
        private static bool Pulsar(Form dialogo, string dato)
        {
            bool aviso = false;
            // A Windows Forms timer ticks on the UI thread while the modal warning runs its own
            // message loop, so it can close the box that PerformClick is still waiting on.
            using (Timer temporizador = new Timer { Interval = 100 })
            {
                temporizador.Tick += (s, e) =>
                {
                    // ToArray takes a copy first, because closing a form removes it from
                    // Application.OpenForms during the loop.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != dialogo && f.Visible).ToArray())
                    {
                        aviso = true;
                        f.Close();
                    }
                };
                temporizador.Start();
                dialogo.Controls.OfType<TextBox>().Single().Text = dato;
                dialogo.Controls.OfType<Button>().Single(b => b.Text == "&Aceptar").PerformClick();
            }
            return aviso;
        }
    }
}
