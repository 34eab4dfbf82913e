// Stand-in for the Unity engine: the player loop, which runs one frame of the scene at a time.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static List<GameObject> escena = new List<GameObject>();
        internal static List<GameObject> pendientes = new List<GameObject>();
        internal static List<Invocacion> invocaciones = new List<Invocacion>();
        private static HashSet<(BoxCollider2D, BoxCollider2D)> contactos = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        private static float tiempoFisica;

        // Half a millisecond of slack, so that sums of float times don't skip a due step.
        private const float margen = 0.0005f;

        internal static List<GameObject> Vivos() => escena.Where(o => o.activeSelf && !o.destruido).ToList();

        // One frame with the named keys held: objects destroyed between frames go first; then Start,
        // the physics steps with FixedUpdate, Update, the due InvokeRepeating calls, OnGUI, and
        // last the objects destroyed in it.
        public static void RunFrame(params string[] keys)
        {
            Destruir();
            Input.Leer(keys);
            Time.deltaTime = Application.targetFrameRate > 0 ? 1f / Application.targetFrameRate : 0.02f;
            Time.unscaledDeltaTime = Time.deltaTime;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour script in Vivos().SelectMany(o => o.componentes.OfType<MonoBehaviour>()).Where(s => !s.iniciado))
            {
                script.iniciado = true;
                script.Llamar("Start");
            }
            for (tiempoFisica += Time.deltaTime; tiempoFisica > Time.fixedDeltaTime - margen; tiempoFisica -= Time.fixedDeltaTime)
            {
                Enviar("FixedUpdate");
                Fisica();
            }
            Enviar("Update");
            foreach (Invocacion invocacion in invocaciones.ToList())
            {
                while (invocacion.script && invocacion.script.gameObject.activeSelf && invocacion.siguiente < Time.time + margen)
                {
                    invocacion.siguiente += invocacion.periodo;
                    invocacion.script.Llamar(invocacion.metodo);
                }
            }
            Enviar("OnGUI");
            Destruir();
        }

        private static void Enviar(string metodo)
        {
            foreach (GameObject objeto in Vivos().Where(o => o.activeSelf))
            {
                objeto.SendMessage(metodo);
            }
        }

        // Bodies move by their velocity; boxes that begin to overlap are told, as triggers when
        // either box is one, else as a collision.
        private static void Fisica()
        {
            List<GameObject> vivos = Vivos();
            foreach (Rigidbody2D cuerpo in vivos.SelectMany(o => o.componentes.OfType<Rigidbody2D>()))
            {
                cuerpo.position = cuerpo.position + cuerpo.velocity * Time.fixedDeltaTime;
            }
            List<BoxCollider2D> cajas = vivos.SelectMany(o => o.componentes.OfType<BoxCollider2D>()).ToList();
            HashSet<(BoxCollider2D, BoxCollider2D)> ahora = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < cajas.Count; i++)
            {
                for (int j = i + 1; j < cajas.Count; j++)
                {
                    if (cajas[i].gameObject != cajas[j].gameObject && Solapan(cajas[i], cajas[j]))
                    {
                        ahora.Add((cajas[i], cajas[j]));
                    }
                }
            }
            foreach ((BoxCollider2D a, BoxCollider2D b) in ahora.Except(contactos).ToList())
            {
                if (a.isTrigger || b.isTrigger)
                {
                    a.gameObject.SendMessage("OnTriggerEnter2D", b);
                    b.gameObject.SendMessage("OnTriggerEnter2D", a);
                }
                else
                {
                    a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(b.gameObject));
                    b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(a.gameObject));
                }
            }
            // A box switched off leaves its contacts, so that it meets them anew when back in play.
            ahora.RemoveWhere(par => !par.Item1.gameObject.activeSelf || !par.Item2.gameObject.activeSelf);
            contactos = ahora;
        }

        private static bool Solapan(BoxCollider2D a, BoxCollider2D b)
        {
            Vector3 pa = a.transform.position;
            Vector3 pb = b.transform.position;
            return System.Math.Abs(pa.x - pb.x) < (a.size.x + b.size.x) / 2 && System.Math.Abs(pa.y - pb.y) < (a.size.y + b.size.y) / 2;
        }

        internal static void Destruir()
        {
            foreach (GameObject objeto in pendientes)
            {
                objeto.destruido = true;
                objeto.componentes.ForEach(c => c.destruido = true);
                escena.Remove(objeto);
            }
            pendientes.Clear();
            invocaciones.RemoveAll(i => !i.script);
        }
    }
}
