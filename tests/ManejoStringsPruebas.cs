using System;
using NUnit.Framework;

namespace DicView.Pruebas
{
    /// <summary>
    /// Reemplazo de cadenas de ManejoStrings (clase interna del visor, llamada por reflexión).
    /// </summary>
    [TestFixture]
    public class ManejoStringsPruebas
    {
        // Un reemplazo que contiene lo que se quita no se vuelve a buscar, y una cadena vacía a
        // quitar deja el original; antes el ciclo no terminaba.
        [Test, Timeout(5000)]
        public void RemoverCadenaReemplazaCadaAparicionUnaVez()
        {
            Type tipo = typeof(VentanaPrincipal).Assembly.GetType("DicView.ManejoStrings");
            Func<string, string, string, string> remover = (original, quitar, poner) =>
                (string)tipo.GetMethod("RemoverCadena").Invoke(Activator.CreateInstance(tipo), new object[] { original, quitar, poner });
            Assert.That(remover("a-b-c", "-", "+"), Is.EqualTo("a+b+c"));
            Assert.That(remover("a/b/c", "/", "//"), Is.EqualTo("a//b//c"));
            Assert.That(remover("abc", "", "x"), Is.EqualTo("abc"));
        }
    }
}
