// Stand-in for the Unity engine: objects, their components, copies and the messages sent to scripts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661
    public class Object
    {
        internal bool destruido;

        public string name { get; set; }

        // As in Unity, a destroyed object is false and equals null.
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destruido;

        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (!a && !b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, (original as GameObject).transform.position, Quaternion.identity);

        /// <summary>
        /// Rotation is ignored here and only a GameObject can be copied; Unity applies the rotation
        /// and also copies a component's object, returning the clone's component.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Copiar(original as GameObject, position) as T;

        // The copy gets every component and field; a reference to the original's own object or
        // components points at the copy's own.
        private static GameObject Copiar(GameObject origen, Vector3 position)
        {
            GameObject copia = new GameObject(origen.name + "(Clone)");
            copia.tag = origen.tag;
            Dictionary<object, object> propios = new Dictionary<object, object> { { origen, copia } };
            foreach (Component componente in origen.componentes)
            {
                propios[componente] = componente is Transform ? copia.transform : copia.AddComponent(componente.GetType());
            }
            foreach (Component componente in origen.componentes)
            {
                for (Type tipo = componente.GetType(); tipo != typeof(Object); tipo = tipo.BaseType)
                {
                    foreach (FieldInfo campo in tipo.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object valor = campo.GetValue(componente);
                        campo.SetValue(propios[componente], valor != null && propios.ContainsKey(valor) ? propios[valor] : valor);
                    }
                }
            }
            copia.transform.position = position;
            // The copy is always active here, whereas Unity gives the clone the original's active
            // state.
            copia.SetActive(true);
            return copia;
        }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj) => PlayerLoop.pendientes.Add(obj as GameObject);

        public static T[] FindObjectsOfType<T>() => PlayerLoop.Vivos().SelectMany(o => o.componentes.OfType<T>()).ToArray();
    }

    // A new GameObject is inactive, as a prefab is; SetActive(true) wakes it and puts it in play.
    public class GameObject : Object
    {
        internal List<Component> componentes = new List<Component>();
        private bool despierto;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            PlayerLoop.escena.Add(this);
        }

        public bool activeSelf { get; private set; }

        public Transform transform { get; }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type tipo)
        {
            Component componente = (Component)Activator.CreateInstance(tipo);
            componente.gameObject = this;
            componentes.Add(componente);
            return componente;
        }

        public T GetComponent<T>() => componentes.OfType<T>().FirstOrDefault();

        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            activeSelf = value;
            if (value && !despierto)
            {
                despierto = true;
                SendMessage("Awake");
            }
            SendMessage(value ? "OnEnable" : "OnDisable");
        }

        public static GameObject Find(string name) => PlayerLoop.Vivos().FirstOrDefault(o => o.name == name);

        /// <summary>
        /// A script without the method is skipped silently here; Unity by default logs an error
        /// when no receiver is found.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour script in componentes.OfType<MonoBehaviour>())
            {
                script.Llamar(methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool iniciado;

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            PlayerLoop.invocaciones.Add(new Invocacion { script = this, metodo = methodName, siguiente = Time.time + time, periodo = repeatRate });
        }

        // Calls the script's own method of that name, private ones included, if it has one.
        internal void Llamar(string metodo, object valor = null)
        {
            MethodInfo encontrado = GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            encontrado?.Invoke(this, encontrado.GetParameters().Length == 0 ? null : new[] { valor });
        }
    }

    internal class Invocacion
    {
        public MonoBehaviour script;
        public string metodo;
        public float siguiente;
        public float periodo;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Transform parent;

        /// <summary>
        /// The move is added along world axes here; Unity's Translate by default moves relative to
        /// the object's own rotation.
        /// </summary>
        public void Translate(float x, float y, float z) => position = position + new Vector3(x, y, z);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        /// <summary>
        /// The body moves at once here, while Unity moves it during the next physics step.
        /// </summary>
        public void MovePosition(Vector2 position) => this.position = position;
    }

    public class Animator : Component
    {
        private Dictionary<string, bool> parametros = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => parametros[name] = value;

        public bool GetBool(string name) => parametros.GetValueOrDefault(name);
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        public Collision2D(GameObject gameObject) => this.gameObject = gameObject;

        public GameObject gameObject { get; }
    }
}
