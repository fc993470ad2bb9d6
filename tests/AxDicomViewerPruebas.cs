/*
 * Checks that calls made through the COM event interface reach the viewer control's managed
 * events. The multicaster built on the control forwards each call as an event whose sender is the
 * control. Values a handler writes into the event arguments come back to the caller through the
 * ref parameters.
 */
using AxDicomObjects;
using DicomObjects;
using NUnit.Framework;

namespace DicView.Pruebas
{
    // Los eventos del visor entran como los manda el control COM, por IDicomViewerEvents del
    // multicaster construido sobre el control sustituto.
    [TestFixture]
    public class AxDicomViewerPruebas
    {
        [Test]
        public void EventoLlegaAlControlYDevuelveLoQueEscribeElManejador()
        {
            using (AxDicomViewer visor = new AxDicomViewer())
            {
                IDicomViewerEvents eventos = new AxDicomViewerEventMulticaster(visor);
                object emisor = null;
                // Records the sender and overwrites both ref values, so the asserts can tell that
                // the arguments were copied back after the handler ran.
                visor.ImageReceived += (s, e) => { emisor = s; e.isAdded = false; e.status = 0xC000; };
                visor.KeyDownEvent += (s, e) => e.keyCode = 0;
                // Accepts only when the calling AE title matches the first argument of the call
                // below, so a true result proves that callingAE arrived in that position.
                visor.AssociationRequest += (s, e) => e.isOK = e.callingAE == "MODALIDAD";

                bool agregada = true;
                int estado = 0;
                eventos.ImageReceived(null, 7, ref agregada, ref estado);
                short tecla = 65;
                eventos.KeyDown(ref tecla, 0);
                bool aceptada = false;
                eventos.AssociationRequest("MODALIDAD", "DICVIEW", "10.0.0.1", 1, ref aceptada, new DicomContexts());
                // Sin manejadores el evento no falla y el argumento vuelve como entró.
                short tecla_sin_manejador = 66;
                eventos.KeyUp(ref tecla_sin_manejador, 0);

                Assert.That(emisor, Is.SameAs(visor));
                Assert.That(agregada, Is.False);
                Assert.That(estado, Is.EqualTo(0xC000));
                Assert.That(tecla, Is.EqualTo(0));
                Assert.That(aceptada, Is.True);
                Assert.That(tecla_sin_manejador, Is.EqualTo(66));
            }
        }
    }
}
